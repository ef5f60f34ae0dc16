/*
 * Reads the server's reply to a status change. The base constructor decrypts the body and calls
 * ParseBody, which keeps the single code byte.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	/// <summary>
	/// Body: reply code byte.
	/// </summary>
	public sealed class ChangeStatusReplyPacket : BasicInPacket
	{
		private ChangeStatusReply replyCode;

		public override string PacketName => "Change Status Reply Packet";

		public ChangeStatusReply ReplyCode => this.replyCode;

		public ChangeStatusReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			// Any bytes after the first one are ignored.
			this.replyCode = (ChangeStatusReply) buf.Get();
		}
	}
}
