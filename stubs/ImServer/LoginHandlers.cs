// Part of the stand-in for the IM server, which cannot be had.
using System.Linq;
using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Network.Packet;

namespace ImServer
{
	/// <summary>
	/// Login token, login, logout and keep-alive.
	/// </summary>
	public partial class Server
	{
		/// <summary>
		/// A login with this code was for an unknown number or carried a token not handed out.
		/// </summary>
		private const byte LoginRefused = 2;

		/// <summary>
		/// Plain reply: Ok, token length, 16 random token bytes kept for this connection.
		/// </summary>
		private void RequestLoginToken(Connection c, OutPacket p)
		{
			c.Token = this.RandomBytes(16);
			ByteBuffer buf = NewBody();
			buf.Put((byte)RequestLoginTokenReply.Ok);
			buf.Put((byte)c.Token.Length);
			buf.Put(c.Token);
			this.Send(c, p.Command, p.Sequence, buf, null);
		}

		/// <summary>
		/// Request body: password block (16), LoginMode, token length, token. The password block
		/// must decrypt with the account's password key. Refusals are encrypted with the request's
		/// InitKey, a redirect and Ok with the password key.
		/// </summary>
		private void Login(Connection c, OutPacket p)
		{
			ByteBuffer req = ByteBuffer.Wrap(p.Body);
			byte[] block = new byte[16];
			req.Get(block);
			LoginMode mode = (LoginMode)req.Get();
			byte[] token = new byte[req.Get()];
			req.Get(token);

			Account account = this.Find(c.User.Uin);
			ByteBuffer buf = NewBody();
			if (account == null || c.Token == null || !token.SequenceEqual(c.Token))
			{
				buf.Put(LoginRefused);
				this.Send(c, p.Command, p.Sequence, buf, c.User.InitKey);
				return;
			}
			if (Crypter.Decrypt(block, c.User.PasswordKey) == null)
			{
				buf.Put((byte)LoginReply.PasswordError);
				buf.Put(Util.GetBytes("wrong password"));
				this.Send(c, p.Command, p.Sequence, buf, c.User.InitKey);
				return;
			}
			if (this.RedirectPort != 0)
			{
				buf.Put((byte)LoginReply.Redirect);
				buf.Put(Loopback);
				buf.PutUShort((ushort)this.RedirectPort);
				this.Send(c, p.Command, p.Sequence, buf, c.User.PasswordKey);
				return;
			}

			if (account.Session != null && account.Session != c)
				this.KickOut(account.Session, c);
			c.User.SessionKey = this.RandomBytes(16);
			c.Account = account;
			account.Session = c;
			account.Status = mode == LoginMode.Hidden ? Status.Hidden : Status.Online;
			buf.Put((byte)LoginReply.Ok);
			buf.Put(c.User.SessionKey);
			this.Send(c, p.Command, p.Sequence, buf, c.User.PasswordKey);
			this.TellFriends(account, c);
		}

		/// <summary>
		/// The older session of a number that logs in again is told so by a system message and
		/// dropped.
		/// </summary>
		private void KickOut(Connection old, Connection newer)
		{
			ByteBuffer buf = NewBody();
			this.PutIMHeader(buf, old.Account.Uin, old.Account.Uin, newer, RecvIM.SystemMsg);
			buf.Put((byte)SystemIM.KickOut);
			buf.Put(Util.GetBytes("your number logged in from " + newer.Remote));
			this.Push(old, Command.RecvIM, buf);
			old.Account.Session = null;
			this.Forget(old);
			old.Close();
		}

		private void Logout(Connection c)
		{
			this.GoOffline(c);
			this.Forget(c);
		}

		/// <summary>
		/// The connection's account, if this connection is its session, goes offline and its
		/// friends are told.
		/// </summary>
		private void GoOffline(Connection c)
		{
			Account account = c.Account;
			c.Account = null;
			if (account == null || account.Session != c)
				return;
			account.Session = null;
			account.Status = Status.Offline;
			this.TellFriends(account, c);
		}

		/// <summary>
		/// Reply: the number of accounts online, the client's IP and port as the server sees them.
		/// </summary>
		private void KeepAlive(Connection c, OutPacket p)
		{
			ByteBuffer buf = NewBody();
			buf.PutUInt((uint)this.accounts.Values.Count(a => a.Online));
			buf.Put(c.Ip);
			buf.PutUShort(c.Port);
			this.Reply(c, p, buf);
		}
	}
}
