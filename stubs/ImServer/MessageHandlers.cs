// Part of the stand-in for the IM server, which cannot be had.
using System;
using System.Collections.Generic;
using System.Linq;
using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Network.Packet;

namespace ImServer
{
	/// <summary>
	/// Messages between users, short messages, and the two user searches.
	/// </summary>
	public partial class Server
	{
		private const int SearchPage = 10;
		private const int AdvancedSearchPage = 2;

		/// <summary>
		/// Request: receiver, sub-type, the message as NormalIM reads it. Reply: Ok. An online
		/// receiver gets ReceiveIMHeader, NormalIMHeader (the sender's version, the sub-type) and
		/// the rest of the request body as it came, so fragments and message id are kept.
		/// </summary>
		private void SendIM(Connection c, OutPacket p)
		{
			ByteBuffer req = ByteBuffer.Wrap(p.Body);
			Account receiver = this.Find(req.GetUInt());
			ushort subType = req.GetUShort();
			byte[] rest = new byte[req.Size];
			req.Get(rest);

			ByteBuffer buf = NewBody();
			buf.Put((byte)SendIMReply.Ok);
			this.Reply(c, p, buf);
			if (receiver == null || !receiver.Online)
				return;
			Account sender = c.Account;
			bool friends = receiver.Friends.Contains(sender.Uin) || sender.Friends.Contains(receiver.Uin);
			ByteBuffer im = NewBody();
			this.PutIMHeader(im, sender.Uin, receiver.Uin, c, friends ? RecvIM.Friend : RecvIM.Stranger);
			im.PutUShort((ushort)p.Version);
			im.PutUShort(subType);
			im.Put(rest);
			this.Push(receiver.Session, Command.RecvIM, im);
		}

		/// <summary>
		/// Request: receiver, message text. An online receiver gets a ReceiveIMPacket of type SMS:
		/// 0x01, sender, 2 zero bytes, nick + 0x00 within 13 bytes, 0x00, message + 0x00. Reply:
		/// ToUser 1, UserReply, PhoneReply, message.
		/// </summary>
		private void SendSMS(Connection c, OutPacket p)
		{
			ByteBuffer req = ByteBuffer.Wrap(p.Body);
			uint to = req.GetUInt();
			byte[] message = new byte[req.Size];
			req.Get(message);
			Account receiver = this.Find(to);
			ByteBuffer buf = NewBody();
			buf.Put(1);
			if (receiver == null || !receiver.Online)
			{
				buf.Put((byte)SMSReply.Nonbind);
				buf.PutUShort((ushort)SMSSendReply.Ok);
				buf.Put(Util.GetBytes(to + (receiver == null ? " is no number here" : " is not online")));
				this.Reply(c, p, buf);
				return;
			}
			buf.Put((byte)SMSReply.Ok);
			buf.PutUShort((ushort)SMSSendReply.Ok);
			this.Reply(c, p, buf);

			Account sender = c.Account;
			byte[] nick = Util.GetBytes(sender.Nick);
			ByteBuffer sms = NewBody();
			this.PutIMHeader(sms, sender.Uin, receiver.Uin, c, RecvIM.SMS);
			sms.Put(1);
			sms.PutUInt(sender.Uin);
			sms.PutUShort(0);
			sms.Put(nick.Take(12).ToArray());
			sms.Put(0);
			sms.Put(0);
			sms.Put(message);
			sms.Put(0);
			this.Push(receiver.Session, Command.RecvIM, sms);
		}

		/// <summary>
		/// Request: SearchType, Page, nick text. All: the online users; Custom: the users whose
		/// nick holds the text. Reply: Finished, then for the page's users "uin" 0x1E "nick" 0x1E
		/// "province" 0x1E "face" 0x1F.
		/// </summary>
		private void SearchUser(Connection c, OutPacket p)
		{
			ByteBuffer req = ByteBuffer.Wrap(p.Body);
			SearchTypes type = (SearchTypes)req.Get();
			int page = req.GetUShort();
			string nick = Util.GetString(req, req.Size);
			List<Account> found = this.accounts.Values
				.Where(a => type == SearchTypes.Custom ? a.Nick.Contains(nick) : a.Visible).ToList();
			ByteBuffer buf = NewBody();
			buf.Put((byte)((page + 1) * SearchPage >= found.Count ? 1 : 0));
			foreach (Account a in found.Skip(page * SearchPage).Take(SearchPage))
			{
				buf.Put(Util.GetBytes(string.Join("\x1E", a.Uin.ToString(), a.Nick, a.Info[3], a.Number(11, 0).ToString())));
				buf.Put(0x1F);
			}
			this.Reply(c, p, buf);
		}

		/// <summary>
		/// Request: Page, OnlineOnly. Reply: End on the last page or Ok, Page, then
		/// AdvancedUserInfo records: uin, gender, age, online, face ushort, nick lstr.
		/// </summary>
		private void AdvancedSearchUser(Connection c, OutPacket p)
		{
			ByteBuffer req = ByteBuffer.Wrap(p.Body);
			ushort page = req.GetUShort();
			bool onlineOnly = req.Get() != 0;
			List<Account> found = this.accounts.Values.Where(a => !onlineOnly || a.Visible).ToList();
			ByteBuffer buf = NewBody();
			bool last = (page + 1) * AdvancedSearchPage >= found.Count;
			buf.Put((byte)(last ? AdvancedSearchReply.End : AdvancedSearchReply.Ok));
			buf.PutUShort(page);
			foreach (Account a in found.Skip(page * AdvancedSearchPage).Take(AdvancedSearchPage))
			{
				buf.PutUInt(a.Uin);
				buf.Put((byte)a.Number(8, (uint)FriendGender.Unknown));
				buf.Put((byte)a.Number(7, 0));
				buf.Put((byte)(a.Visible ? 1 : 0));
				buf.PutUShort((ushort)a.Number(11, 0));
				PutLstr(buf, a.Nick);
			}
			this.Reply(c, p, buf);
		}
	}
}
