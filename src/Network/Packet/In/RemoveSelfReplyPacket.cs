/*
 * Reads the one reply code the server returns for a remove-self request and exposes it as
 * ReplyCode; no byte after the first is read.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	/// <summary>
	/// Body: reply code byte.
	/// </summary>
	public sealed class RemoveSelfReplyPacket : BasicInPacket
	{
		private RemoveSelfReply replyCode;

		public override string PacketName => "Remove Self Reply Packet";

		public RemoveSelfReply ReplyCode => this.replyCode;

		public RemoveSelfReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.replyCode = (RemoveSelfReply) buf.Get();
		}
	}
}
