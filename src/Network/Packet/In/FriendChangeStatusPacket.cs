/*
 * Parses the server's notice that a friend's status changed. The body is decrypted by the base
 * constructor, then ParseBody reads the friend's status followed by the receiver's own uin.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Body: the friend's 31-byte status, then the receiver's own uin uint.
	/// </summary>
	public sealed class FriendChangeStatusPacket : BasicInPacket
	{
		private FriendStatus friendStatus;
		private uint myUin;

		public override string PacketName => "Friend Change Status Packet";

		public FriendStatus FriendStatus => this.friendStatus;

		public uint MyUin => this.myUin;

		public FriendChangeStatusPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			// ReadBean fills the field in place. The status bytes come first, so this read must
			// come before the uin read.
			this.friendStatus.ReadBean(buf);
			this.myUin = buf.GetUInt();
		}
	}
}
