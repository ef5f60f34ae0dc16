using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Jallevex.QQ.QQCore.Network.Proxyies
{
	/// <summary>
	/// A connection through a SOCKS5 proxy (RFC 1928), IPv4 only. The greeting offers no
	/// authentication, or user/password (RFC 1929) when credentials are given. TCP mode sends
	/// CONNECT and then uses the same connection. UDP mode sends UDP ASSOCIATE, keeps that TCP
	/// connection open, and exchanges datagrams with the relay the proxy returned, each wrapped in
	/// the header 0, 0, FRAG 0, ATYP 1, address (4 bytes), port (ushort).
	/// </summary>
	internal sealed class Socks5Proxy : ProxySocket
	{
		/// <summary>
		/// The UDP request header carrying the destination, written before every datagram.
		/// </summary>
		private byte[] header;

		public Socks5Proxy(IPEndPoint endPoint, bool udp) : this(endPoint, udp, null, null)
		{
		}

		public Socks5Proxy(IPEndPoint endPoint, bool udp, string username, string password) : base(endPoint, udp, username, password)
		{
		}

		protected override Socket Handshake(Socket control, string host, int port)
		{
			byte method = (byte)(this.username == null ? 0 : 2);
			control.Send(new byte[] { 5, 1, method });
			byte[] reply = Read(control, 2);
			if(reply[0] != 5 || reply[1] != method)
				throw new Exception("proxy refused the authentication method " + method + ".");
			if(method == 2)
			{
				byte[] user = Encoding.UTF8.GetBytes(this.username);
				byte[] pass = Encoding.UTF8.GetBytes(this.password);
				List<byte> auth = new List<byte> { 1, (byte)user.Length };
				auth.AddRange(user);
				auth.Add((byte)pass.Length);
				auth.AddRange(pass);
				control.Send(auth.ToArray());
				if(Read(control, 2)[1] != 0)
					throw new Exception("proxy refused the credentials.");
			}

			IPAddress address;
			if(!IPAddress.TryParse(host, out address))
				address = Array.Find(Dns.GetHostAddresses(host), a => a.AddressFamily == AddressFamily.InterNetwork);
			IPEndPoint destination = new IPEndPoint(address, port);
			Socket socket = control;
			if(this.Udp)
			{
				// The association names the address the datagrams will come from.
				socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
				socket.Bind(new IPEndPoint(((IPEndPoint)control.LocalEndPoint).Address, 0));
			}
			control.Send(Header(5, (byte)(this.Udp ? 3 : 1), this.Udp ? (IPEndPoint)socket.LocalEndPoint : destination));
			reply = Read(control, 4);
			if(reply[0] != 5 || reply[1] != 0 || reply[3] != 1)
				throw new Exception("proxy refused the request, reply " + reply[1] + ".");
			IPAddress relay = new IPAddress(Read(control, 4));
			byte[] relayPort = Read(control, 2);
			if(this.Udp)
			{
				// A relay address of 0.0.0.0 means the proxy's own address.
				socket.Connect(relay.Equals(IPAddress.Any) ? this.endPoint.Address : relay, relayPort[0] << 8 | relayPort[1]);
				this.header = Header(0, 0, destination);
			}
			return socket;
		}

		/// <summary>
		/// The bytes first, second, 0, 1 (IPv4), then the address and port.
		/// </summary>
		private static byte[] Header(byte first, byte second, IPEndPoint endPoint)
		{
			List<byte> bytes = new List<byte> { first, second, 0, 1 };
			bytes.AddRange(endPoint.Address.GetAddressBytes());
			bytes.Add((byte)(endPoint.Port >> 8));
			bytes.Add((byte)endPoint.Port);
			return bytes.ToArray();
		}

		protected override void Send(Socket socket, ByteBuffer buf)
		{
			if(!this.Udp)
			{
				base.Send(socket, buf);
				return;
			}
			byte[] datagram = new byte[this.header.Length + buf.Size];
			this.header.CopyTo(datagram, 0);
			Array.Copy(buf.Buffer, buf.Offset, datagram, this.header.Length, buf.Size);
			socket.Send(datagram);
		}

		/// <summary>
		/// In UDP mode the header is taken off; a fragment or a datagram without an IPv4 header is
		/// dropped.
		/// </summary>
		protected override ByteBuffer Receive(Socket socket)
		{
			ByteBuffer buf = base.Receive(socket);
			if(!this.Udp)
				return buf;
			if(buf.Size < 10 || buf.Get(2) != 0 || buf.Get(3) != 1)
				return null;
			Array.Copy(buf.Buffer, 10, buf.Buffer, 0, buf.Size - 10);
			buf.Offset = buf.Limit - 10;
			buf.Flip();
			return buf;
		}
	}
}
