/*
 * Builds the add-friend request, whose only body content is the target uin that PutBody writes as
 * a four-byte uint; To is 0 until it is set.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Add Friend. Body: To uint.
	/// </summary>
	public sealed class AddFriendPacket : BasicOutPacket
	{
		private uint to;

		public override string PacketName
		{
			get { return "Add Friend Packet"; }
		}

		public uint To
		{
			get { return this.to; }
			set { this.to = value; }
		}

		public AddFriendPacket(QQUser user) : base(Command.AddFriend, true, user)
		{
		}

		public AddFriendPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.PutUInt(this.to);
		}
	}
}
