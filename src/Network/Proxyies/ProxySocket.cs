using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Jallevex.QQ.QQCore.Network.Proxyies
{
	/// <summary>
	/// What HttpProxy and Socks5Proxy share: Connect opens a TCP connection to the proxy and lets
	/// the subclass talk to it on a pool thread, then Send, Maintain and the events work on the
	/// socket the subclass returned, as ByteBufferSocketImpl does. Errors go to SocketError, never
	/// thrown.
	/// </summary>
	internal abstract class ProxySocket : ByteBufferSocketProvider
	{
		/// <summary>
		/// Milliseconds a read or write to the proxy may take, so a silent proxy ends in SocketError.
		/// </summary>
		private const int TIMEOUT = 30000;

		protected readonly IPEndPoint endPoint;
		protected readonly string username;
		protected readonly string password;
		private readonly bool udp;
		private Socket control;
		/// <summary>
		/// Set only once the proxy has agreed, so Maintain never reads the proxy's own replies.
		/// </summary>
		private volatile Socket socket;

		public event DateReceived DateReceiving;
		public event SocketConnected SocketConnecting;
		public event SocketError SocketError;

		/// <summary>
		/// A null username means no authentication.
		/// </summary>
		protected ProxySocket(IPEndPoint endPoint, bool udp, string username, string password)
		{
			this.endPoint = endPoint;
			this.udp = udp;
			this.username = username;
			this.password = password;
		}

		public bool Connected
		{
			get { return this.socket != null && this.socket.Connected; }
		}

		public bool Udp
		{
			get { return this.udp; }
			set { throw new Exception("can not change mode."); }
		}

		public bool NeedMaintain
		{
			get { return this.Connected; }
		}

		/// <summary>
		/// Talks to the proxy over the connected control socket until it relays to host:port, and
		/// returns the socket the data then goes through; throws when the proxy refuses.
		/// </summary>
		protected abstract Socket Handshake(Socket control, string host, int port);

		/// <summary>
		/// Sends one buffer; Socks5Proxy wraps each datagram in UDP mode.
		/// </summary>
		protected virtual void Send(Socket socket, ByteBuffer buf)
		{
			socket.Send(buf.Buffer, buf.Offset, buf.Size, SocketFlags.None);
		}

		/// <summary>
		/// Reads what is waiting into a flipped buffer, or returns null to drop it. A stream that
		/// reads nothing was closed: it is closed here too, so that it is no longer polled.
		/// </summary>
		protected virtual ByteBuffer Receive(Socket socket)
		{
			ByteBuffer buf = ByteBuffer.Allocate();
			buf.Offset = socket.Receive(buf.Buffer);
			if(buf.Offset == 0 && !this.udp)
			{
				socket.Close();
				throw new NotConnectedException();
			}
			buf.Flip();
			return buf;
		}

		/// <summary>
		/// Reads exactly count bytes of the proxy's reply.
		/// </summary>
		protected static byte[] Read(Socket socket, int count)
		{
			byte[] bytes = new byte[count];
			for(int read = 0; read < count; )
			{
				int received = socket.Receive(bytes, read, count - read, SocketFlags.None);
				if(received == 0)
					throw new Exception("proxy closed the connection.");
				read += received;
			}
			return bytes;
		}

		public void Connect(string host, int port)
		{
			if(this.Connected)
			{
				if(this.SocketError != null)
					this.SocketError(this, new AlreadyConnectedException());
				return;
			}
			// Returns at once like ByteBufferSocketImpl; the outcome comes as an event.
			ThreadPool.QueueUserWorkItem(delegate { this.Open(host, port); });
		}

		private void Open(string host, int port)
		{
			try
			{
				this.control = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				this.control.ReceiveTimeout = TIMEOUT;
				this.control.SendTimeout = TIMEOUT;
				this.control.Connect(this.endPoint);
				this.socket = this.Handshake(this.control, host, port);
				IPEndPoint localEndPoint = (IPEndPoint)this.socket.LocalEndPoint;
				if(this.SocketConnecting != null)
					this.SocketConnecting(this, localEndPoint.Address.ToString(), localEndPoint.Port);
			}
			catch(Exception e)
			{
				// Only a failed handshake closes the connection; a handler's exception is just
				// reported.
				if(this.socket == null)
					this.Dispose();
				if(this.SocketError != null)
					this.SocketError(this, e);
			}
		}

		public void Dispose()
		{
			if(this.socket != null)
				this.socket.Close();
			if(this.control != null)
				this.control.Close();
		}

		public void Maintain(int interval)
		{
			try
			{
				// interval is in microseconds, as in ByteBufferSocketImpl.
				ByteBuffer buf = this.socket.Poll(interval, SelectMode.SelectRead) ? this.Receive(this.socket) : null;
				if(buf != null && this.DateReceiving != null)
					this.DateReceiving(this, buf);
			}
			catch(Exception e)
			{
				if(this.SocketError != null)
					this.SocketError(this, e);
			}
		}

		public void Send(ByteBuffer buf)
		{
			try
			{
				if(!this.Connected)
					throw new NotConnectedException();
				this.Send(this.socket, buf);
			}
			catch(Exception e)
			{
				if(this.SocketError != null)
					this.SocketError(this, e);
			}
		}
	}
}
