/*
 * Builds one page of the friend-grouping download. PutBody always writes the DownloadGrouping
 * sub-command byte ahead of the start position, so the sub-command is fixed rather than settable.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Download Friend Grouping, one page. Body: GroupingSubCommand.DownloadGrouping byte,
	/// StartPosition uint.
	/// </summary>
	public sealed class DownloadFriendGroupingPacket : BasicOutPacket
	{
		private FriendGroupingPosition startPosition;

		public override string PacketName
		{
			get { return "Download Friend Grouping Packet"; }
		}

		public FriendGroupingPosition StartPosition
		{
			get { return this.startPosition; }
			set { this.startPosition = value; }
		}

		public DownloadFriendGroupingPacket(QQUser user) : base(Command.DownloadFriendGrouping, true, user)
		{
		}

		public DownloadFriendGroupingPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.Put((byte)GroupingSubCommand.DownloadGrouping);
			// The position is cast to a four-byte uint, and an unset position writes 0.
			buf.PutUInt((uint)this.startPosition);
		}
	}
}
