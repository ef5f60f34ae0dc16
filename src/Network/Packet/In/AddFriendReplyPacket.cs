namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	/// <summary>
	/// Body: the uin asked for uint, then its authorisation setting byte.
	/// </summary>
	public sealed class AddFriendReplyPacket : BasicInPacket
	{
		private uint to;
		private FriendAuth replyCode;

		public override string PacketName => "Add Friend Reply Packet";

		public uint To => this.to;

		public FriendAuth ReplyCode => this.replyCode;

		public AddFriendReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.to = buf.GetUInt();
			this.replyCode = (FriendAuth) buf.Get();
		}
	}
}
