// Part of the stand-in for the IM server, which cannot be had.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Network.Packet;

namespace ImServer
{
	/// <summary>
	/// The stand-in server: the accounts of a users file, a UDP socket and a TCP listener on
	/// 127.0.0.1, one connection per UDP peer or TCP socket, and the dispatch of each client
	/// packet to its handler. Every packet is handled under one lock.
	/// </summary>
	public partial class Server
	{
		private readonly object sync = new object();
		private readonly SortedDictionary<uint, Account> accounts = new SortedDictionary<uint, Account>();
		private readonly Dictionary<EndPoint, Connection> udpPeers = new Dictionary<EndPoint, Connection>();
		private readonly List<Socket> tcpClients = new List<Socket>();
		private readonly Random random = new Random();
		private Socket udp;
		private TcpListener listener;
		private volatile bool running;
		private int port;

		/// <summary>
		/// Reads the users file: NUMBER PASSWORD NICK AUTH FRIENDS a line, FRIENDS comma-separated
		/// or -, lines starting with # ignored.
		/// </summary>
		public Server(string usersFile)
		{
			foreach (string raw in File.ReadAllLines(usersFile))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				Account account = new Account(uint.Parse(parts[0]), parts[1], parts[2], (FriendAuth)byte.Parse(parts[3]));
				if (parts[4] != "-")
					foreach (string friend in parts[4].Split(','))
						account.Friends.Add(uint.Parse(friend));
				this.accounts[account.Uin] = account;
			}
		}

		/// <summary>
		/// When not 0, every login with the right password is redirected to 127.0.0.1 at this
		/// port.
		/// </summary>
		public int RedirectPort { get; set; }

		public int Port => this.port;

		/// <summary>
		/// Binds TCP and UDP on 127.0.0.1:port; port 0 picks one free for both.
		/// </summary>
		public void Start(int port)
		{
			for (int attempt = 0; ; attempt++)
			{
				this.listener = new TcpListener(IPAddress.Loopback, port);
				this.listener.Start();
				int chosen = ((IPEndPoint)this.listener.LocalEndpoint).Port;
				this.udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
				try
				{
					this.udp.Bind(new IPEndPoint(IPAddress.Loopback, chosen));
					this.port = chosen;
					break;
				}
				catch (SocketException) when (port == 0 && attempt < 20)
				{
					this.udp.Close();
					this.listener.Stop();
				}
			}
			this.running = true;
			Background(this.UdpLoop);
			Background(this.AcceptLoop);
		}

		public void Stop()
		{
			this.running = false;
			this.listener.Stop();
			this.udp.Close();
			lock (this.tcpClients)
				foreach (Socket socket in this.tcpClients)
					socket.Close();
		}

		private static void Background(ThreadStart start)
		{
			new Thread(start) { IsBackground = true }.Start();
		}

		private void UdpLoop()
		{
			byte[] data = new byte[65536];
			while (this.running)
			{
				EndPoint from = new IPEndPoint(IPAddress.Any, 0);
				int count;
				try
				{
					count = this.udp.ReceiveFrom(data, ref from);
				}
				catch (SocketException)
				{
					continue;
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				byte[] packet = new byte[count];
				Array.Copy(data, packet, count);
				lock (this.sync)
				{
					Connection connection;
					if (!this.udpPeers.TryGetValue(from, out connection))
						this.udpPeers[from] = connection = new Connection(this.udp, (IPEndPoint)from, true);
					this.Handle(connection, packet);
				}
			}
		}

		private void AcceptLoop()
		{
			while (this.running)
			{
				Socket socket;
				try
				{
					socket = this.listener.AcceptSocket();
				}
				catch (Exception)
				{
					return;
				}
				lock (this.tcpClients)
					this.tcpClients.Add(socket);
				Background(() => this.TcpLoop(socket));
			}
		}

		/// <summary>
		/// Cuts the stream into packets: a basic packet by its length prefix, a 0x05 packet by its
		/// own length field at +3. A read may hold several packets or part of one.
		/// </summary>
		private void TcpLoop(Socket socket)
		{
			Connection connection = new Connection(socket, (IPEndPoint)socket.RemoteEndPoint, false);
			byte[] data = new byte[2 * 65536];
			int count = 0;
			try
			{
				while (true)
				{
					int read = socket.Receive(data, count, data.Length - count, SocketFlags.None);
					if (read <= 0)
						break;
					count += read;
					int start = 0;
					int length;
					while ((length = FrameLength(data, start, count - start)) > 0 && length <= count - start)
					{
						byte[] packet = new byte[length];
						Array.Copy(data, start, packet, 0, length);
						start += length;
						lock (this.sync)
							this.Handle(connection, packet);
					}
					if (length < 0)
						break;
					Array.Copy(data, start, data, 0, count - start);
					count -= start;
				}
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			finally
			{
				socket.Close();
				lock (this.tcpClients)
					this.tcpClients.Remove(socket);
				lock (this.sync)
					this.GoOffline(connection);
			}
		}

		/// <summary>
		/// The length of the packet at start, 0 while too few bytes are there to tell, -1 for a
		/// length no packet can have. A 0x05 packet has its version, not 0x02, at +2.
		/// </summary>
		private static int FrameLength(byte[] data, int start, int available)
		{
			if (available < 5)
				return 0;
			int at = IsAgent(data, start) ? start + 3 : start;
			int length = (data[at] << 8) | data[at + 1];
			return length < 13 ? -1 : length;
		}

		private static bool IsAgent(byte[] data, int start)
		{
			return data[start] == (byte)PacketHeader.Unknown05 && data[start + 2] != (byte)PacketHeader.Basic;
		}

		/// <summary>
		/// Peeks the uin in the header (UDP +7, TCP +9, 0x05 +9) to pick the QQUser the packet is
		/// read with, reads it with the library's parser and hands it on. A packet that does not
		/// read or decrypt is dropped.
		/// </summary>
		private void Handle(Connection connection, byte[] data)
		{
			ByteBuffer buf = ByteBuffer.Wrap(data);
			bool agent = data.Length > 2 && IsAgent(data, 0);
			int at = agent || !connection.Udp ? 9 : 7;
			if (data.Length < at + 5 || !Parsers.Accept(buf, connection.Udp))
				return;
			uint uin = (uint)((data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3]);
			try
			{
				if (agent)
				{
					QQUser user = this.AgentUser(connection, uin);
					this.HandleAgent(connection, user, Parsers.ParserOutcoming(buf, connection.Udp, user));
					return;
				}
				if (connection.User == null || connection.User.Uin != uin)
				{
					this.GoOffline(connection);
					Account account = this.Find(uin);
					connection.User = new QQUser(uin, account == null ? "" : account.Password);
					connection.User.Udp = connection.Udp;
					connection.Token = null;
				}
				this.Dispatch(connection, Parsers.ParserOutcoming(buf, connection.Udp, connection.User));
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("dropped a packet from {0}: {1}", connection.Remote, e.Message);
			}
		}

		private void Dispatch(Connection c, OutPacket p)
		{
			switch (p.Command)
			{
				case Command.RequestLoginToken: this.RequestLoginToken(c, p); return;
				case Command.Login: this.Login(c, p); return;
			}
			if (c.Account == null)
				return;
			switch (p.Command)
			{
				case Command.Logout: this.Logout(c); break;
				case Command.KeepAlive: this.KeepAlive(c, p); break;
				case Command.GetFriendList: this.GetFriendList(c, p); break;
				case Command.GetFriendOnline: this.GetFriendOnline(c, p); break;
				case Command.GetUserInfo: this.GetUserInfo(c, p); break;
				case Command.ModifyInfo: this.ModifyInfo(c, p); break;
				case Command.ChangeStatus: this.ChangeStatus(c, p); break;
				case Command.SendIM: this.SendIM(c, p); break;
				case Command.AddFriend: this.AddFriend(c, p); break;
				case Command.AddFriendAuth: this.AddFriendAuth(c, p); break;
				case Command.DeleteFriend: this.DeleteFriend(c, p); break;
				case Command.RemoveSelf: this.RemoveSelf(c, p); break;
				case Command.SearchUser: this.SearchUser(c, p); break;
				case Command.AdvancedSearch: this.AdvancedSearchUser(c, p); break;
				case Command.UploadFriendGrouping: this.UploadFriendGrouping(c, p); break;
				case Command.DownloadFriendGrouping: this.DownloadFriendGrouping(c, p); break;
				case Command.GroupDataOp: this.GroupingNamesOp(c, p); break;
				case Command.FriendDataOp: this.FriendRemarkOp(c, p); break;
				case Command.ClusterCommand: this.ClusterOp(c, p); break;
				case Command.SendSMS: this.SendSMS(c, p); break;
				case Command.RequestKey: this.RequestKey(c, p); break;
			}
		}

		private Account Find(uint uin)
		{
			Account account;
			return this.accounts.TryGetValue(uin, out account) ? account : null;
		}

		/// <summary>
		/// A connection that is dropped or logged out: a UDP peer is forgotten, a TCP socket is
		/// kept for the client to close, without user or token.
		/// </summary>
		private void Forget(Connection c)
		{
			c.Account = null;
			c.User = null;
			c.Token = null;
			if (c.Udp)
				this.udpPeers.Remove(c.Remote);
		}

		private byte[] RandomBytes(int count)
		{
			byte[] bytes = new byte[count];
			this.random.NextBytes(bytes);
			return bytes;
		}
	}
}
