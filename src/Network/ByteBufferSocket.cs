/*
 * Wraps one socket provider, either direct or through an HTTP or SOCKS5 proxy, chosen by the
 * static factories, and forwards connect, send and event subscriptions to it. Start launches a
 * background thread that calls the provider's Maintain whenever it reports a need, until ToDispose
 * is set. That thread then disposes the provider, with Disposing true while disposal runs.
 */
using Jallevex.QQ.QQCore.Network.Proxyies;
using System.Net;
using System.Threading;
namespace Jallevex.QQ.QQCore.Network
{
	public class ByteBufferSocket
	{
		/// <summary>
		/// Passed to the provider's Maintain as its interval on each loop pass.
		/// </summary>
		private const int INTERVAL = 200;
		private bool toDispose;
		private bool disposing;
		private readonly ByteBufferSocketProvider provider;
		public event DateReceived DateReceiving
		{
			add
			{
				this.provider.DateReceiving += value;
			}
			remove
			{
				this.provider.DateReceiving -= value;
			}
		}
		public event SocketConnected SocketConnecting
		{
			add
			{
				this.provider.SocketConnecting += value;
			}
			remove
			{
				this.provider.SocketConnecting -= value;
			}
		}
		public event SocketError SocketError
		{
			add
			{
				this.provider.SocketError += value;
			}
			remove
			{
				this.provider.SocketError -= value;
			}
		}
		public bool Connected
		{
			get
			{
				return this.provider.Connected;
			}
		}
		public bool Disposing
		{
			get
			{
				return this.disposing;
			}
		}
		public bool ToDispose
		{
			get
			{
				return this.toDispose;
			}
			set
			{
				this.toDispose = value;
			}
		}
		private ByteBufferSocket(ByteBufferSocketProvider provider)
		{
			this.provider = provider;
		}
		public static ByteBufferSocket Create(bool udp)
		{
			return new ByteBufferSocket(new ByteBufferSocketImpl(udp));
		}
		public static ByteBufferSocket CreateHttpProxied(IPEndPoint endPoint)
		{
			return new ByteBufferSocket(new HttpProxy(endPoint));
		}
		public static ByteBufferSocket CreateHttpProxied(IPEndPoint endPoint, string username, string password)
		{
			return new ByteBufferSocket(new HttpProxy(endPoint, username, password));
		}
		public static ByteBufferSocket CreateSocks5Proxid(IPEndPoint endPoint, bool udp)
		{
			return new ByteBufferSocket(new Socks5Proxy(endPoint, udp));
		}
		public static ByteBufferSocket CreateSocks5Proxid(IPEndPoint endPoint, bool udp, string username, string password)
		{
			return new ByteBufferSocket(new Socks5Proxy(endPoint, udp, username, password));
		}
		/// <summary>
		/// Falls back to a direct provider when none is given.
		/// </summary>
		private static ByteBufferSocket Create(ByteBufferSocketProvider provider, bool udp)
		{
			if (provider == null)
			{
				return new ByteBufferSocket(new ByteBufferSocketImpl(udp));
			}
			return new ByteBufferSocket(provider);
		}
		public void Connect(string host, int port)
		{
			this.provider.Connect(host, port);
		}
		public void Send(ByteBuffer buf)
		{
			this.provider.Send(buf);
		}
		/// <summary>
		/// Runs on the thread Start creates. The provider is disposed only here, after ToDispose
		/// becomes true, so setting ToDispose is what closes the connection.
		/// </summary>
		private void Maintain()
		{
			while (!this.toDispose)
			{
				if (this.provider.NeedMaintain)
				{
					this.provider.Maintain(INTERVAL);
				}
			}
			this.disposing = true;
			this.provider.Dispose();
			this.disposing = false;
		}
		/// <summary>
		/// Clears ToDispose first, so a stopped socket can be started again; each call starts
		/// another maintaining thread.
		/// </summary>
		public void Start()
		{
			this.toDispose = false;
			Thread thread = new Thread(new ThreadStart(this.Maintain));
			thread.Name = "ByteBufferSocket Maintaining Thread";
			thread.Start();
		}
	}
}
