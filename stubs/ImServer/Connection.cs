// Part of the stand-in for the IM server, which cannot be had.
using System;
using System.Net;
using System.Net.Sockets;
using Jallevex.QQ.QQCore;

namespace ImServer
{
	/// <summary>
	/// One client as the server sees it: a UDP peer (the server's socket and the peer's address)
	/// or a TCP socket, with the QQUser that holds the keys handed out to it, the login token and,
	/// once logged in, its account.
	/// </summary>
	public class Connection
	{
		private readonly Socket socket;

		public readonly bool Udp;
		public readonly IPEndPoint Remote;

		/// <summary>
		/// Made for the number in the last packet's header; holds InitKey, SessionKey,
		/// FileAgentKey and FileAgentToken.
		/// </summary>
		public QQUser User;

		public byte[] Token;

		/// <summary>
		/// Set while this connection is logged in.
		/// </summary>
		public Account Account;

		public Connection(Socket socket, IPEndPoint remote, bool udp)
		{
			this.socket = socket;
			this.Remote = remote;
			this.Udp = udp;
		}

		public byte[] Ip => this.Remote.Address.GetAddressBytes();

		public ushort Port => (ushort)this.Remote.Port;

		/// <summary>
		/// A peer that went away loses what was sent to it.
		/// </summary>
		public void Send(byte[] packet)
		{
			try
			{
				if (this.Udp)
					this.socket.SendTo(packet, this.Remote);
				else
					this.socket.Send(packet);
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}

		/// <summary>
		/// Ends a TCP connection; a UDP peer has nothing to close.
		/// </summary>
		public void Close()
		{
			if (this.Udp)
				return;
			try
			{
				this.socket.Shutdown(SocketShutdown.Both);
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			this.socket.Close();
		}
	}
}
