// Part of the stand-in for the IM server, which cannot be had.
using System;
using System.Collections.Generic;
using System.Linq;
using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Network.Packet;

namespace ImServer
{
	/// <summary>
	/// Friend list pages, online friends, contact info, status, and adding and removing friends.
	/// </summary>
	public partial class Server
	{
		private const int FriendPage = 2;

		private string NickOf(uint uin)
		{
			Account account = this.Find(uin);
			return account == null ? "" : account.Nick;
		}

		/// <summary>
		/// Request: StartPosition ushort. Reply: next start (End on the last page), then QQFriend
		/// records: uin, face 0, age 0, gender Unknown, nick lstr.
		/// </summary>
		private void GetFriendList(Connection c, OutPacket p)
		{
			int start = ByteBuffer.Wrap(p.Body).GetUShort();
			List<uint> friends = c.Account.Friends;
			int end = Math.Min(start + FriendPage, friends.Count);
			ByteBuffer buf = NewBody();
			buf.PutUShort(end < friends.Count ? (ushort)end : (ushort)FriendListPosition.End);
			for (int i = start; i < end; i++)
			{
				buf.PutUInt(friends[i]);
				buf.PutUShort(0);
				buf.Put(0);
				buf.Put((byte)FriendGender.Unknown);
				PutLstr(buf, this.NickOf(friends[i]));
			}
			this.Reply(c, p, buf);
		}

		/// <summary>
		/// Request: StartPosition byte. Reply: next start (End on the last page), then a
		/// FriendOnlineEntry for each online, not hidden friend: FriendStatus, ushort 0, 0, 0,
		/// ushort 0, 0.
		/// </summary>
		private void GetFriendOnline(Connection c, OutPacket p)
		{
			int start = p.Body[0];
			List<Account> online = c.Account.Friends.Select(this.Find).Where(a => a != null && a.Visible).ToList();
			int end = Math.Min(start + FriendPage, online.Count);
			ByteBuffer buf = NewBody();
			buf.Put(end < online.Count ? (byte)end : (byte)FriendOnlinePosition.End);
			for (int i = start; i < end; i++)
			{
				PutFriendStatus(buf, online[i].Uin, online[i].Session, online[i].Status);
				buf.PutUShort(0);
				buf.Put(0);
				buf.Put(0);
				buf.PutUShort(0);
				buf.Put(0);
			}
			this.Reply(c, p, buf);
		}

		/// <summary>
		/// Request: Uin. Reply: that account's twelve info fields joined by 0x1E.
		/// </summary>
		private void GetUserInfo(Connection c, OutPacket p)
		{
			uint uin = ByteBuffer.Wrap(p.Body).GetUInt();
			Account account = this.Find(uin);
			string[] info = account != null ? account.Info : new[] { uin.ToString() }.Concat(Enumerable.Repeat("", Account.InfoFields - 1)).ToArray();
			ByteBuffer buf = NewBody();
			buf.Put(Util.GetBytes(string.Join("\x1E", info)));
			this.Reply(c, p, buf);
		}

		/// <summary>
		/// Request: the twelve fields joined by 0x1E; all but the uin are stored. Reply: 0.
		/// </summary>
		private void ModifyInfo(Connection c, OutPacket p)
		{
			string[] fields = Util.GetString(p.Body).Split('\x1E');
			for (int i = 1; i < Account.InfoFields && i < fields.Length; i++)
				c.Account.Info[i] = fields[i];
			ByteBuffer buf = NewBody();
			buf.Put(0);
			this.Reply(c, p, buf);
		}

		/// <summary>
		/// Request: Status. Reply: ChangeStatusReply.Ok; friends are told.
		/// </summary>
		private void ChangeStatus(Connection c, OutPacket p)
		{
			c.Account.Status = (Status)p.Body[0];
			ByteBuffer buf = NewBody();
			buf.Put((byte)ChangeStatusReply.Ok);
			this.Reply(c, p, buf);
			this.TellFriends(c.Account, c);
		}

		/// <summary>
		/// Request: To. Reply: To and the target's AUTH (NoJoin for an unknown number). With
		/// NoAuth the target is added at once and told so.
		/// </summary>
		private void AddFriend(Connection c, OutPacket p)
		{
			uint to = ByteBuffer.Wrap(p.Body).GetUInt();
			Account target = this.Find(to);
			FriendAuth auth = target == null ? FriendAuth.NoJoin : target.Auth;
			ByteBuffer buf = NewBody();
			buf.PutUInt(to);
			buf.Put((byte)auth);
			this.Reply(c, p, buf);
			if (auth != FriendAuth.NoAuth)
				return;
			AddTo(c.Account, to);
			this.Notify(target, SystemMsg.BeanAdded, c.Account.Uin, "");
		}

		private static void AddTo(Account account, uint friend)
		{
			if (friend != account.Uin && !account.Friends.Contains(friend))
				account.Friends.Add(friend);
		}

		/// <summary>
		/// Request: To, action, message. Request asks To; Approve adds the approver to To's
		/// friends; Reject tells To. Reply: AddFriendAuthReply.Ok.
		/// </summary>
		private void AddFriendAuth(Connection c, OutPacket p)
		{
			ByteBuffer req = ByteBuffer.Wrap(p.Body);
			Account to = this.Find(req.GetUInt());
			FriendAuthRequest action = (FriendAuthRequest)req.Get();
			string message = Util.GetString(req, req.Size);
			ByteBuffer buf = NewBody();
			buf.Put((byte)AddFriendAuthReply.Ok);
			this.Reply(c, p, buf);
			if (to == null)
				return;
			uint from = c.Account.Uin;
			switch (action)
			{
				case FriendAuthRequest.Request:
					this.Notify(to, SystemMsg.AddRequest, from, message);
					break;
				case FriendAuthRequest.Approve:
					AddTo(to, from);
					this.Notify(to, SystemMsg.AddApproved, from, message);
					break;
				case FriendAuthRequest.Reject:
					this.Notify(to, SystemMsg.AddRejected, from, message);
					break;
			}
		}

		/// <summary>
		/// Request: To, removed from the sender's friends. Reply: Ok.
		/// </summary>
		private void DeleteFriend(Connection c, OutPacket p)
		{
			c.Account.Friends.Remove(ByteBuffer.Wrap(p.Body).GetUInt());
			ByteBuffer buf = NewBody();
			buf.Put((byte)DeleteFriendReply.Ok);
			this.Reply(c, p, buf);
		}

		/// <summary>
		/// Request: RemoveFrom; the sender leaves that account's friends. Reply: Ok.
		/// </summary>
		private void RemoveSelf(Connection c, OutPacket p)
		{
			Account from = this.Find(ByteBuffer.Wrap(p.Body).GetUInt());
			if (from != null)
				from.Friends.Remove(c.Account.Uin);
			ByteBuffer buf = NewBody();
			buf.Put((byte)RemoveSelfReply.Ok);
			this.Reply(c, p, buf);
		}
	}
}
