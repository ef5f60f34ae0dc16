// Part of the stand-in for the IM server, which cannot be had.
using System.Collections.Generic;
using System.Linq;
using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Network.Packet;

namespace ImServer
{
	/// <summary>
	/// The file agent: its key and token, agent requests and uploads in the 0x05 family.
	/// </summary>
	public partial class Server
	{
		private readonly Dictionary<uint, AgentSession> agentSessions = new Dictionary<uint, AgentSession>();
		private uint lastAgentSession;

		/// <summary>
		/// Request: Request byte. For FileAgentKey, reply Request, Ok, a random key, token length
		/// ushort, a random token, both kept in the connection's QQUser.
		/// </summary>
		private void RequestKey(Connection c, OutPacket p)
		{
			Request request = (Request)p.Body[0];
			if (request != Request.FileAgentKey)
				return;
			c.User.FileAgentKey = this.RandomBytes(16);
			c.User.FileAgentToken = this.RandomBytes(16);
			ByteBuffer buf = NewBody();
			buf.Put((byte)request);
			buf.Put((byte)RequestKeyReply.Ok);
			buf.Put(c.User.FileAgentKey);
			buf.PutUShort((ushort)c.User.FileAgentToken.Length);
			buf.Put(c.User.FileAgentToken);
			this.Reply(c, p, buf);
		}

		/// <summary>
		/// The QQUser holding the file agent key for this number: the connection's own, else that
		/// of the number's session.
		/// </summary>
		private QQUser AgentUser(Connection c, uint uin)
		{
			if (c.User != null && c.User.Uin == uin && c.User.FileAgentToken != null)
				return c.User;
			Account account = this.Find(uin);
			if (account != null && account.Online && account.Session.User.FileAgentToken != null)
				return account.Session.User;
			return c.User ?? new QQUser(uin, "");
		}

		private void HandleAgent(Connection c, QQUser user, OutPacket p)
		{
			switch ((Unknown05Command)p.Command)
			{
				case Unknown05Command.RequestAgent:
					this.RequestAgent(c, user, p);
					break;
				case Unknown05Command.Transfer:
					this.Transfer(c, user, p);
					break;
			}
		}

		/// <summary>
		/// Request: long, uint 0, token length ushort, token (must be the one handed out), then
		/// 0x04, 0x4C, cluster id, image length, md5 16, name md5 16, ushort 0. Reply: Ok, a new
		/// session id, 127.0.0.1 and this server's port, empty message.
		/// </summary>
		private void RequestAgent(Connection c, QQUser user, OutPacket p)
		{
			ByteBuffer req = ByteBuffer.Wrap(p.Body);
			req.Offset = 12;
			byte[] token = new byte[req.GetUShort()];
			req.Get(token);
			if (user.FileAgentToken == null || !token.SequenceEqual(user.FileAgentToken))
				return;
			req.Offset += 6;
			AgentSession session = new AgentSession();
			session.Id = ++this.lastAgentSession;
			session.Uin = user.Uin;
			session.ImageLength = req.GetUInt();
			session.Md5 = new byte[16];
			req.Get(session.Md5);
			session.NameMd5 = new byte[16];
			req.Get(session.NameMd5);
			this.agentSessions[session.Id] = session;

			ByteBuffer buf = NewBody();
			buf.PutUShort((ushort)RequestAgentReply.Ok);
			buf.PutUInt(session.Id);
			buf.Put(Loopback);
			buf.PutUShort((ushort)this.port);
			this.ReplyAgent(c, p, user, buf);
		}

		/// <summary>
		/// Request: long, session id, uint 0, then for the header ushort, ushort, md5 16, name md5
		/// 16, image length, name length ushort, name, long 0; for a data fragment length ushort
		/// and the bytes, the long ending in 1 for all but the last. The header and the last
		/// fragment are answered: session id, name lstr, name md5, image length, md5, data length
		/// ushort, data (none after the header, all received after the last fragment).
		/// </summary>
		private void Transfer(Connection c, QQUser user, OutPacket p)
		{
			ByteBuffer req = ByteBuffer.Wrap(p.Body);
			req.GetUInt();
			bool more = (req.GetUInt() & 0xFF) == 1;
			AgentSession session;
			if (!this.agentSessions.TryGetValue(req.GetUInt(), out session) || session.Uin != user.Uin)
				return;
			req.GetUInt();
			if (!session.HeaderSeen)
			{
				session.HeaderSeen = true;
				req.Offset += 4;
				req.Get(session.Md5);
				req.Get(session.NameMd5);
				session.ImageLength = req.GetUInt();
				req.GetUShort();
				session.FileName = Util.GetString(req, req.Size - 8);
				this.TransferReply(c, user, p, session, new byte[0]);
				return;
			}
			byte[] fragment = new byte[req.GetUShort()];
			req.Get(fragment);
			session.Data.Write(fragment, 0, fragment.Length);
			if (more)
				return;
			this.agentSessions.Remove(session.Id);
			this.TransferReply(c, user, p, session, session.Data.ToArray());
		}

		private void TransferReply(Connection c, QQUser user, OutPacket p, AgentSession session, byte[] data)
		{
			ByteBuffer buf = NewBody();
			buf.PutUInt(session.Id);
			PutLstr(buf, session.FileName);
			buf.Put(session.NameMd5);
			buf.PutUInt(session.ImageLength);
			buf.Put(session.Md5);
			buf.PutUShort((ushort)data.Length);
			buf.Put(data);
			this.ReplyAgent(c, p, user, buf);
		}
	}
}
