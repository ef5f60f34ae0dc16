namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Body: sub-command byte, reply code byte; after Download: the friend's uin uint, then the remark
	/// when bytes remain; after BatchDownload: more byte (1 = more to fetch), then to the end entries
	/// of uin uint and remark.
	/// </summary>
	public sealed class FriendCommentCommandReplyPacket : BasicInPacket
	{
		private FriendCommentCommand subCommand;
		private FriendCommentCommandReply replyCode;
		private uint uin;
		private bool hasRemark;
		private FriendRemark remark;
		private bool moreRemarks;
		private FriendRemarkCollection remarks;

		public override string PacketName => "Friend Comment Command Reply Packet";

		public FriendCommentCommand SubCommand => this.subCommand;

		public FriendCommentCommandReply ReplyCode => this.replyCode;

		public uint Uin => this.uin;

		public bool HasRemark => this.hasRemark;

		public FriendRemark Remark => this.remark;

		public bool MoreRemarks => this.moreRemarks;

		public FriendRemarkCollection Remarks => this.remarks;

		public FriendCommentCommandReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.subCommand = (FriendCommentCommand) buf.Get();
			this.replyCode = (FriendCommentCommandReply) buf.Get();
			if (this.subCommand == FriendCommentCommand.Download)
			{
				this.uin = buf.GetUInt();
				this.hasRemark = buf.HasRemaining;
				if (this.hasRemark)
				{
					this.remark.ReadBean(buf);
				}
			}
			else if (this.subCommand == FriendCommentCommand.BatchDownload)
			{
				this.moreRemarks = buf.Get() == 1;
				this.remarks = new FriendRemarkCollection();
				while (buf.HasRemaining)
				{
					uint friend = buf.GetUInt();
					FriendRemark item = new FriendRemark();
					item.ReadBean(buf);
					this.remarks[friend] = item;
				}
			}
		}
	}
}
