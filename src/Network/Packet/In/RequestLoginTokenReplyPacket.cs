namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	/// <summary>
	/// Plain body: reply code byte, token length byte, the token.
	/// </summary>
	public sealed class RequestLoginTokenReplyPacket : BasicInPacket
	{
		private RequestLoginTokenReply replyCode;
		private byte[] token;

		public override string PacketName => "Request Login Token Reply Packet";

		public RequestLoginTokenReply ReplyCode => this.replyCode;

		public byte[] Token => this.token;

		public RequestLoginTokenReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		/// <summary>
		/// Returns the body unchanged, so ParseBody reads the bytes exactly as they arrived.
		/// </summary>
		protected override byte[] DecryptBody(byte[] body)
		{
			return body;
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.replyCode = (RequestLoginTokenReply) buf.Get();
			// The length byte limits the token to 255 bytes, and a length of 0 gives an empty
			// token.
			this.token = new byte[buf.Get()];
			buf.Get(this.token);
		}
	}
}
