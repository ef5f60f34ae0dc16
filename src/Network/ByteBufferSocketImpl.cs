using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace Jallevex.QQ.QQCore.Network
{
	/// <summary>
	/// Wraps one TCP or UDP socket; every outcome is raised as an event rather than returned, and
	/// exceptions are reported through SocketError instead of being thrown.
	/// </summary>
	internal sealed class ByteBufferSocketImpl : ByteBufferSocketProvider
	{
		private Socket socket;
		
		private readonly AsyncCallback connectCallback;
		private readonly AsyncCallback sendCallback;
		private IAsyncResult sending;

		public event DateReceived DateReceiving;
		public event SocketConnected SocketConnecting;
		public event SocketError SocketError;
		
		public ByteBufferSocketImpl(bool udp)
		{			
			if(udp)
				socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			else
				socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			
			// Non-blocking mode lets Maintain poll without stalling the caller; sends and receives
			// go through the Begin/End pairs.
			socket.Blocking = false;
			
			// Delegates are created once and reused for every asynchronous call instead of being
			// allocated per operation.
			connectCallback = new AsyncCallback(FinishConnect);
			sendCallback = new AsyncCallback(FinishSend);
		}
		
		public bool Connected
		{
			get { return socket.Connected; }
		}
		
		public bool Udp
		{
			get { return socket.ProtocolType == ProtocolType.Udp; }
			// The protocol is fixed when the socket is constructed, so any attempt to switch it
			// throws.
			set { throw new Exception("can not change mode."); }
		}
		
		public bool NeedMaintain
		{
			get { return Connected; }
		}		
		
		public void Connect(string host, int port)
		{
			// The error is reported, but the connect attempt still proceeds afterwards.
			if(socket.Connected && SocketError != null)
				SocketError(this, new AlreadyConnectedException());
			try
			{
				IPEndPoint endPoint;
				
				// A dotted IPv4 literal is parsed directly; anything else goes through DNS, and
				// only the first resolved address is used.
				if(Regex.IsMatch(host, @"\b(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b"))				
					endPoint = new IPEndPoint(IPAddress.Parse(host), port);
				else							
					endPoint = new IPEndPoint(Dns.Resolve(host).AddressList[0], port);	
				
				// A UDP connect only names the peer and completes at once, and a BeginConnect that
				// completes at once is never called back under Mono, so it is done directly.
				if(Udp)
				{
					socket.Connect(endPoint);
					FinishConnect(null);
				}
				else
					socket.BeginConnect(endPoint, connectCallback, null);
			}
			catch(Exception e)
			{
				if(SocketError != null)
					SocketError(this, e);
			}
		}
		
		public void Dispose()
		{
			// The last packet sent, such as a logout, goes out before the socket closes.
			if(sending != null)
				sending.AsyncWaitHandle.WaitOne(1000);
			socket.Close();
		}
		
		public void Maintain(int interval)
		{		
			try
			{
				// The socket is read only when Poll reports pending data within the interval,
				// which is in microseconds, so an idle call costs nothing.
				if(socket.Poll(interval, SelectMode.SelectRead))
					Receive(ByteBuffer.Allocate());
			}
			catch(Exception e)
			{
				if(SocketError != null)
					SocketError(this, e);
			}
		}
		
		public void Send(ByteBuffer buf)
		{
			// Same as Connect: the error is reported, but BeginSend is still attempted.
			if(!socket.Connected && SocketError != null)
				SocketError(this, new NotConnectedException());	
			
			try
			{
				// The buffer is passed as the async state so that FinishSend can advance its
				// offset.
				sending = socket.BeginSend(buf.Buffer, buf.Offset, buf.Size, SocketFlags.None, sendCallback, buf);
			}
			catch(Exception e)
			{
				if(SocketError != null)
					SocketError(this, e);
			}
		}
		
		/// <summary>
		/// Reads on the maintaining thread: a read begun in the background would leave the bytes
		/// waiting, so the next Poll would begin another read of the same bytes, and those reads
		/// would hand on the stream out of order. A stream that reads nothing was closed by the peer:
		/// the close is reported once, before a send that ends after it can report the closed socket,
		/// and the socket is closed, so that it is no longer polled.
		/// </summary>
		private void Receive(ByteBuffer buf)
		{
			int received = socket.Receive(buf.Buffer, buf.Offset, buf.Size, SocketFlags.None);
			if(received == 0 && !Udp)
			{
				if(SocketError != null)
					SocketError(this, new NotConnectedException());
				socket.Close();
				return;
			}
			buf.Offset += received;
			buf.Flip();
			
			if(DateReceiving != null)
				DateReceiving(this, buf);
		}
		
		private void FinishConnect(IAsyncResult result)
		{
			try
			{
				if(result != null)
					socket.EndConnect(result);
				IPEndPoint localEndPoint = (IPEndPoint)socket.LocalEndPoint;
				if(SocketConnecting != null)
					SocketConnecting(this, localEndPoint.Address.ToString(), localEndPoint.Port);
			}
			catch(Exception e)
			{
				if(SocketError != null)
					SocketError(this, e);
			}
		}
		
		private void FinishSend(IAsyncResult result)
		{
			try
			{
				ByteBuffer buf = (ByteBuffer)(result.AsyncState);
				
				// A partial send moves Offset past the bytes already written, and the rest is sent
				// again. For example, if 100 of 300 bytes go out, the next send starts at offset
				// 100.
				buf.Offset += socket.EndSend(result);
				
				if(buf.HasRemaining)
					Send(buf);
			}
			catch(Exception e)
			{
				if(SocketError != null)
					SocketError(this, e);
			}
		}
	}

	/// <summary>
	/// Base class for errors about a socket being in the wrong state; these are passed to
	/// SocketError, never thrown.
	/// </summary>
	public class SocketStatusException : Exception
	{
		public SocketStatusException():base("socket status not correct.")
		{
		}
				
		public SocketStatusException(string message):base(message)
		{
		}
	}
		
	public sealed class AlreadyConnectedException : SocketStatusException
	{
		public AlreadyConnectedException():base("already connected.")
		{
		}
	}
	
	public sealed class NotConnectedException : SocketStatusException
	{
		public NotConnectedException():base("not connected.")
		{
		}
	}
}
