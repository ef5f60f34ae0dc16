namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Acknowledges a received IM, sent without an ack request; the caller sets Sequence to the
	/// received packet's. Body: ReplyKey, 16 bytes.
	/// </summary>
	public sealed class ReceiveIMReplyPacket : BasicOutPacket
	{
		private byte[] replyKey;

		public override string PacketName
		{
			get { return "Receive IM Reply Packet"; }
		}

		public byte[] ReplyKey
		{
			get { return this.replyKey; }
			set { this.replyKey = value; }
		}

		public ReceiveIMReplyPacket(QQUser user) : base(Command.RecvIM, false, user)
		{
		}

		public ReceiveIMReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.Put(this.replyKey);
		}
	}
}
