namespace Jallevex.QQ.QQCore.Network.Packet._05
{
	/// <summary>
	/// Plain body: reply code ushort, session id uint, redirect ip 4 bytes, redirect port ushort, then
	/// the message text to the end.
	/// </summary>
	public sealed class RequestAgentReplyPacket : _05InPacket
	{
		private RequestAgentReply replyCode;
		private uint sessionId;
		private byte[] redirectIp;
		private uint redirectPort;
		private string message;

		public override string PacketName => "Request Agent Reply Packet";

		protected internal override int CryptographStart => -1;

		public RequestAgentReply ReplyCode => this.replyCode;

		public uint SessionId => this.sessionId;

		public byte[] RedirectIp => this.redirectIp;

		public uint RedirectPort => this.redirectPort;

		public string Message => this.message;

		public RequestAgentReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.replyCode = (RequestAgentReply) buf.GetUShort();
			this.sessionId = buf.GetUInt();
			this.redirectIp = new byte[4];
			buf.Get(this.redirectIp);
			this.redirectPort = buf.GetUShort();
			this.message = Util.GetString(buf, buf.Size);
		}
	}
}
