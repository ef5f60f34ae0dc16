namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	/// <summary>
	/// Body: the request byte, reply code byte; when Ok: the key 16 bytes, token length ushort, the
	/// token.
	/// </summary>
	public sealed class RequestKeyReplyPacket : BasicInPacket
	{
		private Request request;
		private RequestKeyReply replyCode;
		private byte[] key;
		private byte[] token;

		public override string PacketName => "Request Key Reply Packet";

		public Request Request => this.request;

		public RequestKeyReply ReplyCode => this.replyCode;

		public byte[] Key => this.key;

		public byte[] Token => this.token;

		public RequestKeyReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.request = (Request) buf.Get();
			this.replyCode = (RequestKeyReply) buf.Get();
			if (this.replyCode == RequestKeyReply.Ok)
			{
				this.key = new byte[16];
				buf.Get(this.key);
				this.token = new byte[buf.GetUShort()];
				buf.Get(this.token);
			}
		}
	}
}
