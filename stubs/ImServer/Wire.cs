// Part of the stand-in for the IM server, which cannot be had.
using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Network.Packet;

namespace ImServer
{
	/// <summary>
	/// Writing server-to-client packets: [TCP: length ushort] 0x02, Server0100, command,
	/// sequence, encrypted body, 0x03; the 0x05 family as 0x05, Agent, length, command, sequence,
	/// uin, plain body, 0x05. Replies carry the request's sequence, packets the server starts
	/// take its own counter.
	/// </summary>
	public partial class Server
	{
		private static readonly byte[] Loopback = { 127, 0, 0, 1 };

		private ushort sequence;
		private uint imSequence;

		private static ByteBuffer NewBody()
		{
			return ByteBuffer.Allocate();
		}

		/// <summary>
		/// The bytes written so far.
		/// </summary>
		private static byte[] Bytes(ByteBuffer buf)
		{
			buf.Flip();
			byte[] data = new byte[buf.Size];
			buf.Get(data);
			return data;
		}

		/// <summary>
		/// Sends a basic packet, its body encrypted with key, or plain when key is null.
		/// </summary>
		private void Send(Connection c, Command command, ushort sequence, ByteBuffer body, byte[] key)
		{
			byte[] plain = Bytes(body);
			ByteBuffer buf = ByteBuffer.Allocate();
			if (!c.Udp)
				buf.PutUShort(0);
			buf.Put((byte)PacketHeader.Basic);
			buf.PutUShort((ushort)ClientVersion.Server0100);
			buf.PutUShort((ushort)command);
			buf.PutUShort(sequence);
			buf.Put(key == null ? plain : Crypter.Encrypt(plain, key));
			buf.Put((byte)PacketTail.Basic);
			if (!c.Udp)
				buf.PutUShort(0, (ushort)buf.Offset);
			c.Send(Bytes(buf));
		}

		/// <summary>
		/// Answers a request, encrypted with the session key.
		/// </summary>
		private void Reply(Connection c, OutPacket request, ByteBuffer body)
		{
			this.Send(c, request.Command, request.Sequence, body, c.User.SessionKey);
		}

		/// <summary>
		/// Sends a packet the server starts to a logged-in connection.
		/// </summary>
		private void Push(Connection c, Command command, ByteBuffer body)
		{
			this.Send(c, command, ++this.sequence, body, c.User.SessionKey);
		}

		/// <summary>
		/// Answers a 0x05 request; the body is plain and there is no TCP prefix.
		/// </summary>
		private void ReplyAgent(Connection c, OutPacket request, QQUser user, ByteBuffer body)
		{
			ByteBuffer buf = ByteBuffer.Allocate();
			buf.Put((byte)PacketHeader.Unknown05);
			buf.PutUShort((ushort)ClientVersion.Agent);
			buf.PutUShort(0);
			buf.PutUShort((ushort)request.Command);
			buf.PutUShort(request.Sequence);
			buf.PutUInt(user.Uin);
			buf.Put(Bytes(body));
			buf.Put((byte)PacketTail.Unknown05);
			buf.PutUShort(3, (ushort)buf.Offset);
			c.Send(Bytes(buf));
		}

		/// <summary>
		/// ReceiveIMHeader: sender, receiver, a server sequence, the sender's IP and port, type.
		/// </summary>
		private void PutIMHeader(ByteBuffer buf, uint sender, uint receiver, Connection from, RecvIM type)
		{
			buf.PutUInt(sender);
			buf.PutUInt(receiver);
			buf.PutUInt(++this.imSequence);
			buf.Put(from.Ip);
			buf.PutUShort(from.Port);
			buf.PutUShort((ushort)type);
		}

		/// <summary>
		/// FriendStatus, 31 bytes: uin, 0, IP, port, 0, status, ushort 0, 16 zero bytes.
		/// </summary>
		private static void PutFriendStatus(ByteBuffer buf, uint uin, Connection from, Status status)
		{
			buf.PutUInt(uin);
			buf.Put(0);
			buf.Put(from == null ? new byte[4] : from.Ip);
			buf.PutUShort(from == null ? (ushort)0 : from.Port);
			buf.Put(0);
			buf.Put((byte)status);
			buf.PutUShort(0);
			buf.Put(new byte[16]);
		}

		/// <summary>
		/// SystemNotificationPacket to the account when it is online: type, from, to, message.
		/// </summary>
		private void Notify(Account to, SystemMsg type, uint from, string message)
		{
			if (!to.Online)
				return;
			ByteBuffer buf = NewBody();
			buf.PutUShort((ushort)type);
			buf.PutUInt(from);
			buf.PutUInt(to.Uin);
			buf.Put(Util.GetBytes(message));
			this.Push(to.Session, Command.RecvMsgSys, buf);
		}

		/// <summary>
		/// A FriendChangeStatusPacket with the account's status to every online account whose
		/// friend list holds it; from is the connection whose address is shown.
		/// </summary>
		private void TellFriends(Account account, Connection from)
		{
			foreach (Account other in this.accounts.Values)
			{
				if (other == account || !other.Online || !other.Friends.Contains(account.Uin))
					continue;
				ByteBuffer buf = NewBody();
				PutFriendStatus(buf, account.Uin, from, account.Status);
				buf.PutUInt(other.Uin);
				this.Push(other.Session, Command.RecvFriendChangeStatus, buf);
			}
		}

		private static void PutLstr(ByteBuffer buf, string text)
		{
			byte[] bytes = Util.GetBytes(text);
			buf.Put((byte)bytes.Length);
			buf.Put(bytes);
		}
	}
}
