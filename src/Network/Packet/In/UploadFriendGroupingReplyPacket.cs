/*
 * Parses the reply to a friend-grouping upload: the body's first byte, cast to
 * UploadFriendGroupingReply, is the reply code.
 */
using Jallevex.QQ.QQCore.Bean;
namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	public sealed class UploadFriendGroupingReplyPacket : BasicInPacket
	{
		private UploadFriendGroupingReply replyCode;
		public override string PacketName
		{
			get
			{
				return "Upload Group Friend Reply Packet";
			}
		}
		public UploadFriendGroupingReply ReplyCode
		{
			get
			{
				return this.replyCode;
			}
		}
		public UploadFriendGroupingReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}
		/// <summary>
		/// Reads one byte only; any further body bytes are ignored.
		/// </summary>
		internal protected override void ParseBody(ByteBuffer buf)
		{
			this.replyCode = (UploadFriendGroupingReply)buf.Get();
		}
	}
}
