/*
 * Builds the group-name request. PutBody always writes the sub-command byte, and only for
 * UploadGrouping it appends each entry of GroupNames as a length byte and its text;
 * GroupingNamesOpReplyPacket reads the names that a download returns.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using System.Collections;
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Downloads or uploads the group names. Body: SubCommand byte; for UploadGrouping the
	/// GroupNames follow, each a length byte and its text.
	/// </summary>
	public sealed class GroupingNamesOpPacket : BasicOutPacket
	{
		private GroupingSubCommand subCommand;
		private ArrayList groupNames;

		public override string PacketName
		{
			get { return "Grouping Names Op Packet"; }
		}

		public GroupingSubCommand SubCommand
		{
			get { return this.subCommand; }
			set { this.subCommand = value; }
		}

		public ArrayList GroupNames
		{
			get { return this.groupNames; }
			set { this.groupNames = value; }
		}

		public GroupingNamesOpPacket(QQUser user) : base(Command.GroupDataOp, true, user)
		{
			// DownloadGrouping is the default, so a packet sent as created carries only the
			// sub-command byte and GroupNames may be left unset.
			this.subCommand = GroupingSubCommand.DownloadGrouping;
		}

		public GroupingNamesOpPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.Put((byte)this.subCommand);
			if (this.subCommand != GroupingSubCommand.UploadGrouping)
			{
				return;
			}
			// Each entry is cast to string, and a name of 5 bytes is written as the byte 5
			// followed by those 5 bytes.
			foreach (string name in this.groupNames)
			{
				byte[] text = Util.GetBytes(name);
				buf.Put((byte)text.Length);
				buf.Put(text);
			}
		}
	}
}
