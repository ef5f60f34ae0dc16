/*
 * Builds one page request of online friends; unlike the friend-list request, this one writes its
 * start position as a single byte.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Get Friend Online, one page. Body: StartPosition byte.
	/// </summary>
	public sealed class GetFriendOnlinePacket : BasicOutPacket
	{
		private FriendOnlinePosition startPosition;

		public override string PacketName
		{
			get { return "Get Friend Online Packet"; }
		}

		public FriendOnlinePosition StartPosition
		{
			get { return this.startPosition; }
			set { this.startPosition = value; }
		}

		public GetFriendOnlinePacket(QQUser user) : base(Command.GetFriendOnline, true, user)
		{
		}

		public GetFriendOnlinePacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			// The cast keeps only the low byte, so positions must lie between 0 and 255; an unset
			// position writes 0.
			buf.Put((byte)this.startPosition);
		}
	}
}
