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
		private readonly AsyncCallback receiveCallback;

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
			receiveCallback = new AsyncCallback(FinishReceive);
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
				socket.BeginSend(buf.Buffer, buf.Offset, buf.Size, SocketFlags.None, sendCallback, buf);
			}
			catch(Exception e)
			{
				if(SocketError != null)
					SocketError(this, e);
			}
		}
		
		private void Receive(ByteBuffer buf)
		{
			try
			{
				socket.BeginReceive(buf.Buffer, buf.Offset, buf.Size, SocketFlags.None, receiveCallback, buf);
			}
			catch(Exception e)
			{
				if(SocketError != null)
					SocketError(this, e);
			}
		}
		
		private void FinishConnect(IAsyncResult result)
		{
			try
			{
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
		
		private void FinishReceive(IAsyncResult result)
		{
			try
			{
				ByteBuffer buf = (ByteBuffer)(result.AsyncState);
				
				buf.Offset += socket.EndReceive(result);
				// Offset now marks the end of the received data; Flip turns the buffer from being
				// written into being read before handlers see it.
				buf.Flip();
				
				if(DateReceiving != null)
					DateReceiving(this, buf);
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
