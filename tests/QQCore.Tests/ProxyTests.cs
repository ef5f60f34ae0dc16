/*
 * Runs the in-process server and a small proxy on loopback ports the system chooses, then logs a
 * client in through that proxy. An accept thread hands each connection to Serve. Serve reads the
 * socks and auth fields, which Through sets just before it starts the client, so each test
 * configures the proxy for the one client it makes. Serve answers an HTTP CONNECT or a SOCKS5
 * handshake and then relays bytes. For UDP ASSOCIATE it relays datagrams instead, stripping and
 * adding the SOCKS header.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Network;
using ImServer;
using Xunit;

namespace QQCore.Tests
{
	/// <summary>
	/// Logging in through an HTTP or SOCKS5 proxy that the test runs on loopback: a few lines that
	/// answer the proxy's handshake and then relay to the stand-in server.
	/// </summary>
	public class ProxyTests : IDisposable
	{
		private const string USER = "proxy", PASSWORD = "secret";

		/// <summary>
		/// Port 0 lets the system pick; the tests later read server.Port both as the login target
		/// and to recognise server datagrams.
		/// </summary>
		private readonly Server server = new Server(SessionTests.UsersFile);
		private readonly TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
		private bool socks, auth;

		public ProxyTests()
		{
			this.server.Start(0);
			this.proxy.Start();
			// A background thread does not keep the test process alive. Stopping the listener
			// makes AcceptTcpClient throw SocketException, which ends the loop.
			new Thread(this.Accept) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			this.proxy.Stop();
			this.server.Stop();
		}

		private void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient client = this.proxy.AcceptTcpClient();
					// An IOException here means one side closed mid-relay and is expected at the
					// end of each test.
					Task.Run(() => { try { this.Serve(client.GetStream()); } catch (IOException) { } });
				}
			}
			catch (SocketException)
			{
			}
		}

		private static byte[] Read(Stream stream, int count)
		{
			byte[] bytes = new byte[count];
			// Stream.Read may return fewer bytes than asked for, so reading repeats until count
			// bytes are in.
			for (int read = 0; read < count; read += stream.Read(bytes, read, count - read)) ;
			return bytes;
		}

		private static void Relay(Stream stream, IPEndPoint target)
		{
			TcpClient server = new TcpClient();
			server.Connect(target);
			// Server-to-client copying runs on its own task and closes the client stream when the
			// server side ends. Client-to-server copying blocks this thread.
			Task.Run(() => { server.GetStream().CopyTo(stream); stream.Close(); });
			stream.CopyTo(server.GetStream());
		}

		/// <summary>
		/// HTTP: CONNECT with Basic credentials; SOCKS5: user/password, then CONNECT or UDP
		/// ASSOCIATE, whose datagrams carry a 10-byte header to and from the client.
		/// </summary>
		private void Serve(NetworkStream stream)
		{
			if (!this.socks)
			{
				string head = "";
				// The request head is read one byte at a time, each taken as a character, until
				// the blank line that ends it.
				while (!head.EndsWith("\r\n\r\n"))
					head += (char)stream.ReadByte();
				string credentials = Convert.ToBase64String(Encoding.ASCII.GetBytes(USER + ":" + PASSWORD));
				// Without auth every request passes; with auth the head must contain exactly that
				// Basic header line.
				bool allowed = !this.auth || head.Contains("Proxy-Authorization: Basic " + credentials + "\r\n");
				byte[] reply = Encoding.ASCII.GetBytes(allowed ? "HTTP/1.1 200 Connection established\r\n\r\n" : "HTTP/1.1 407 Proxy Authentication Required\r\n\r\n");
				stream.Write(reply, 0, reply.Length);
				string[] target = head.Split(' ')[1].Split(':');
				if (allowed)
					Relay(stream, new IPEndPoint(IPAddress.Parse(target[0]), int.Parse(target[1])));
				return;
			}
			// The SOCKS5 greeting is a version byte and a method count, then that many method
			// bytes, which are skipped. The reply picks method 2, user/password, when auth is on,
			// and 0 otherwise.
			Read(stream, Read(stream, 2)[1]);
			stream.Write(new byte[] { 5, (byte)(this.auth ? 2 : 0) }, 0, 2);
			if (this.auth)
			{
				// The sub-negotiation is version and user length, the user, the password length,
				// the password; status 0 accepts, and 1 refuses and ends the connection.
				string user = Encoding.ASCII.GetString(Read(stream, Read(stream, 2)[1]));
				string password = Encoding.ASCII.GetString(Read(stream, Read(stream, 1)[0]));
				bool ok = user == USER && password == PASSWORD;
				stream.Write(new byte[] { 1, (byte)(ok ? 0 : 1) }, 0, 2);
				if (!ok)
					return;
			}
			// A fixed 10-byte request expects an IPv4 address: command at index 1, address at 4 to
			// 7, and a big-endian port at 8 and 9.
			byte[] request = Read(stream, 10);
			IPEndPoint endPoint = new IPEndPoint(new IPAddress(request.Skip(4).Take(4).ToArray()), request[8] << 8 | request[9]);
			if (request[1] == 1)
			{
				stream.Write(new byte[] { 5, 0, 0, 1, 127, 0, 0, 1, 0, 0 }, 0, 10);
				Relay(stream, endPoint);
				return;
			}
			using (UdpClient relay = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				int port = ((IPEndPoint)relay.Client.LocalEndPoint).Port;
				stream.Write(new byte[] { 5, 0, 0, 1, 127, 0, 0, 1, (byte)(port >> 8), (byte)port }, 0, 10);
				IPEndPoint client = null, from = null;
				// If traffic stops for five seconds, Receive throws, which leaves the loop and
				// disposes the relay socket.
				relay.Client.ReceiveTimeout = 5000;
				while (true)
				{
					byte[] datagram = relay.Receive(ref from);
					// Anything not from the server's port comes from the client. The client's
					// endpoint is remembered for replies, the 10-byte header is stripped, and the
					// datagram goes to the loopback port named in that header.
					if (from.Port != this.server.Port)
					{
						client = from;
						relay.Send(datagram.Skip(10).ToArray(), datagram.Length - 10, new IPEndPoint(IPAddress.Loopback, datagram[8] << 8 | datagram[9]));
					}
					else
					{
						// Server replies get a header holding the loopback address and the
						// server's port, and go to the last client endpoint seen.
						byte[] wrapped = new byte[] { 0, 0, 0, 1, 127, 0, 0, 1, (byte)(from.Port >> 8), (byte)from.Port }.Concat(datagram).ToArray();
						relay.Send(wrapped, wrapped.Length, client);
					}
				}
			}
		}

		private Client Through(ProxyType type, bool udp, string password)
		{
			// Set before Start, so the connection that Serve handles for this client sees them.
			this.socks = type != ProxyType.Http;
			this.auth = password != null;
			Client client = new Client(10001, "alice", udp);
			IPEndPoint endPoint = (IPEndPoint)this.proxy.LocalEndpoint;
			// With a password the client authenticates as the fixed user. The proxy demands
			// credentials exactly when a password is given, so wrong is refused.
			Proxy setting = password == null ? new Proxy(type, endPoint) : new Proxy(type, endPoint, true, USER, password);
			client.Network.Start("127.0.0.1", this.server.Port, setting);
			return client;
		}

		[Theory]
		[InlineData(ProxyType.Http, false, PASSWORD)]
		[InlineData(ProxyType.Http, false, null)]
		[InlineData(ProxyType.Socks5Tcp, false, PASSWORD)]
		[InlineData(ProxyType.Socks5Udp, true, null)]
		public void LogsInThroughTheProxy(ProxyType type, bool udp, string password)
		{
			using (Client client = this.Through(type, udp, password))
			{
				client.Take("LoginReply_Ok");
				client.Take("GotAllFriendOnline");
			}
		}

		[Theory]
		[InlineData(ProxyType.Http)]
		[InlineData(ProxyType.Socks5Tcp)]
		public void RefusedCredentialsEndInASocketError(ProxyType type)
		{
			using (Client client = this.Through(type, false, "wrong"))
			{
				// Both proxy types report a refusal as a SocketError whose message contains
				// refused, and the login never succeeds.
				Assert.Contains("refused", client.Take<Exception>("SocketError").Message);
				Assert.False(client.Seen("LoginReply_Ok"));
			}
		}

		[Fact]
		public void TheServerClosingTheConnectionEndsInASocketError()
		{
			using (Client client = this.Through(ProxyType.Http, false, null))
			{
				client.Take("GotAllFriendOnline");
				// A second, direct login of the same uin is expected to end the proxied
				// connection, which that client reports as NotConnectedException.
				using (Client.LoggedIn(this.server, 10001, "alice"))
					Assert.IsType<NotConnectedException>(client.Take("SocketError")[0]);
			}
		}
	}
}
