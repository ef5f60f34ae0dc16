namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	using System.Collections;
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Body: the position to ask for next ushort (End on the last page), then friend records to the
	/// end.
	/// </summary>
	public sealed class GetFriendListReplyPacket : BasicInPacket
	{
		private FriendListPosition position;
		private QQFriend[] friends;

		public override string PacketName => "Get Friend List Reply Packet";

		public FriendListPosition Position => this.position;

		public QQFriend[] Friends => this.friends;

		public GetFriendListReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.position = (FriendListPosition) buf.GetUShort();
			ArrayList friendList = new ArrayList();
			while (buf.HasRemaining)
			{
				QQFriend item = new QQFriend();
				item.ReadBean(buf);
				friendList.Add(item);
			}
			this.friends = (QQFriend[]) friendList.ToArray(typeof(QQFriend));
		}
	}
}
