/*
 * Reads the one-byte reply code the server returns after a message is sent; nothing past the first
 * body byte is read.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	/// <summary>
	/// Body: reply code byte.
	/// </summary>
	public sealed class SendIMReplyPacket : BasicInPacket
	{
		private SendIMReply replyCode;

		public override string PacketName => "Send IM Reply Packet";

		public SendIMReply ReplyCode => this.replyCode;

		public SendIMReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.replyCode = (SendIMReply) buf.Get();
		}
	}
}
