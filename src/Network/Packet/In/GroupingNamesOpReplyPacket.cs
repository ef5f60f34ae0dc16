namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	using System.Collections;

	/// <summary>
	/// Body: sub-command byte, reply code byte; after DownloadGrouping the group names follow to the
	/// end, each a length byte and that many bytes of text.
	/// </summary>
	public sealed class GroupingNamesOpReplyPacket : BasicInPacket
	{
		private GroupingSubCommand subCommand;
		private GroupingNamesOpReply replyCode;
		private ArrayList groupNames = new ArrayList();

		public override string PacketName => "Grouping Names Op Reply Packet";

		public GroupingSubCommand SubCommand => this.subCommand;

		public GroupingNamesOpReply ReplyCode => this.replyCode;

		public ArrayList GroupNames => this.groupNames;

		public GroupingNamesOpReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.subCommand = (GroupingSubCommand) buf.Get();
			this.replyCode = (GroupingNamesOpReply) buf.Get();
			while (this.subCommand == GroupingSubCommand.DownloadGrouping && buf.HasRemaining)
			{
				this.groupNames.Add(Util.GetString(buf, (int) buf.Get()));
			}
		}
	}
}
