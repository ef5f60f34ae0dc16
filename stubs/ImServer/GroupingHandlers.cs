// Part of the stand-in for the IM server, which cannot be had.
using System;
using System.Collections.Generic;
using System.Linq;
using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Network.Packet;

namespace ImServer
{
	/// <summary>
	/// Friend groupings, group names and friend remarks, kept per account.
	/// </summary>
	public partial class Server
	{
		/// <summary>
		/// Request: uin and group index byte, repeated. Reply: Ok.
		/// </summary>
		private void UploadFriendGrouping(Connection c, OutPacket p)
		{
			ByteBuffer req = ByteBuffer.Wrap(p.Body);
			while (req.Size >= 5)
			{
				uint uin = req.GetUInt();
				c.Account.Groups[uin] = req.Get();
			}
			ByteBuffer buf = NewBody();
			buf.Put((byte)UploadFriendGroupingReply.Ok);
			this.Reply(c, p, buf);
		}

		/// <summary>
		/// Request: sub-command, StartPosition uint. Reply: sub-command, Ok, uint 0, the next
		/// start (0 after the last page), then entries uin, IDType.Friend, group &lt;&lt; 2.
		/// </summary>
		private void DownloadFriendGrouping(Connection c, OutPacket p)
		{
			ByteBuffer req = ByteBuffer.Wrap(p.Body);
			byte subCommand = req.Get();
			int start = (int)req.GetUInt();
			List<uint> friends = c.Account.Friends;
			int end = Math.Min(start + FriendPage, friends.Count);
			ByteBuffer buf = NewBody();
			buf.Put(subCommand);
			buf.Put((byte)DownloadFriendGroupingReply.Ok);
			buf.PutUInt(0);
			buf.PutUInt(end < friends.Count ? (uint)end : 0);
			for (int i = start; i < end; i++)
			{
				byte group;
				c.Account.Groups.TryGetValue(friends[i], out group);
				buf.PutUInt(friends[i]);
				buf.Put((byte)IDType.Friend);
				buf.Put((byte)(group << 2));
			}
			this.Reply(c, p, buf);
		}

		/// <summary>
		/// Request: sub-command, for an upload the names, each lstr. Reply: sub-command, Ok, after
		/// a download the names, each lstr.
		/// </summary>
		private void GroupingNamesOp(Connection c, OutPacket p)
		{
			ByteBuffer req = ByteBuffer.Wrap(p.Body);
			GroupingSubCommand subCommand = (GroupingSubCommand)req.Get();
			ByteBuffer buf = NewBody();
			buf.Put((byte)subCommand);
			buf.Put((byte)GroupingNamesOpReply.Ok);
			if (subCommand == GroupingSubCommand.UploadGrouping)
			{
				c.Account.GroupNames.Clear();
				while (req.HasRemaining)
					c.Account.GroupNames.Add(Util.GetString(req, (int)req.Get()));
			}
			else
			{
				foreach (string name in c.Account.GroupNames)
					PutLstr(buf, name);
			}
			this.Reply(c, p, buf);
		}

		/// <summary>
		/// Request: sub-command, uin, for an upload the remark (seven lstr, kept as sent). Reply:
		/// sub-command, Ok; after Download the uin and its remark if any; after BatchDownload
		/// MoreRemarks, then up to two entries uin + remark after the given uin.
		/// </summary>
		private void FriendRemarkOp(Connection c, OutPacket p)
		{
			ByteBuffer req = ByteBuffer.Wrap(p.Body);
			FriendCommentCommand subCommand = (FriendCommentCommand)req.Get();
			uint uin = req.GetUInt();
			SortedDictionary<uint, byte[]> remarks = c.Account.Remarks;
			ByteBuffer buf = NewBody();
			buf.Put((byte)subCommand);
			buf.Put((byte)FriendCommentCommandReply.Ok);
			byte[] remark;
			switch (subCommand)
			{
				case FriendCommentCommand.Upload:
					remark = new byte[req.Size];
					req.Get(remark);
					remarks[uin] = remark;
					break;
				case FriendCommentCommand.Remove:
					remarks.Remove(uin);
					break;
				case FriendCommentCommand.Download:
					buf.PutUInt(uin);
					if (remarks.TryGetValue(uin, out remark))
						buf.Put(remark);
					break;
				case FriendCommentCommand.BatchDownload:
					List<KeyValuePair<uint, byte[]>> after = remarks.Where(r => r.Key > uin).ToList();
					buf.Put((byte)(after.Count > FriendPage ? 1 : 0));
					foreach (KeyValuePair<uint, byte[]> entry in after.Take(FriendPage))
					{
						buf.PutUInt(entry.Key);
						buf.Put(entry.Value);
					}
					break;
			}
			this.Reply(c, p, buf);
		}
	}
}
