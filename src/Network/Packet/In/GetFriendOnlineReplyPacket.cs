/*
 * Decodes the online-friends reply: a one-byte position followed by FriendOnlineEntry records read
 * back to back until no bytes remain, collected into OnlineFriends.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.In
{
    using System.Collections;
    using Jallevex.QQ.QQCore.Bean;

    /// <summary>
    /// Get Friend Online Reply Packet
    /// </summary>
    public sealed class GetFriendOnlineReplyPacket : BasicInPacket
    {
        private FriendOnlinePosition position;
        private FriendOnlineEntry[] onlineFriends;

        public override string PacketName => "Get Friend Online Reply Packet";

        public FriendOnlinePosition Position => this.position;

        public FriendOnlineEntry[] OnlineFriends => this.onlineFriends;

        public GetFriendOnlineReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
        {
        }

        protected internal override void ParseBody(ByteBuffer buf)
        {
            // Unlike the grouping reply, the position here is a single byte.
            this.position = (FriendOnlinePosition) buf.Get();
            ArrayList friendList = new ArrayList();
            while (buf.HasRemaining)
            {
                FriendOnlineEntry item = new FriendOnlineEntry();
                item.readBean(buf);
                friendList.Add(item);
            }
            // With nothing after the position byte, the result is an empty array rather than null.
            this.onlineFriends = (FriendOnlineEntry[]) friendList.ToArray(typeof(FriendOnlineEntry));
        }
    }
}
