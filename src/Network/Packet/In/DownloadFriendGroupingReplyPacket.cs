/*
 * Decodes the reply to a friend grouping download: a sub-command byte, a reply code byte, four
 * skipped bytes and a 32-bit position. After these come DownloadFriendEntry records, read one
 * after another until the buffer is exhausted.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.In
{
    using System.Collections;
    using Jallevex.QQ.QQCore.Bean;

    /// <summary>
    /// Download Group Friend Reply Packet
    /// </summary>
    public sealed class DownloadFriendGroupingReplyPacket : BasicInPacket
    {
        private DownloadFriendEntry[] friends;
        private FriendGroupingPosition position;
        private DownloadFriendGroupingReply replyCode;
        private byte subCommand;

        public override string PacketName => "Download Group Friend Reply Packet";

        public DownloadFriendEntry[] Friends => this.friends;

        public FriendGroupingPosition Position => this.position;

        public DownloadFriendGroupingReply ReplyCode => this.replyCode;

        public byte SubCommand => this.subCommand;

        public DownloadFriendGroupingReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
        {
        }

        protected internal override void ParseBody(ByteBuffer buf)
        {
            this.subCommand = buf.Get();
            this.replyCode = (DownloadFriendGroupingReply) buf.Get();
            // These four bytes are read and thrown away to reach the position field.
            buf.GetUInt();
            this.position = (FriendGroupingPosition) buf.GetUInt();

            ArrayList friendList = new ArrayList();
            // No count is sent, so the entries run to the end of the body. Each ReadBean call must
            // advance the buffer for this loop to finish.
            while (buf.HasRemaining)
            {
                DownloadFriendEntry item = new DownloadFriendEntry();
                item.ReadBean(buf);
                friendList.Add(item);
            }

            this.friends = (DownloadFriendEntry[]) friendList.ToArray(typeof(DownloadFriendEntry));
        }
    }
}
