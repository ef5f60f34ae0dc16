namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	/// <summary>
	/// Body: to-user byte (1 when it went to a user), user reply byte, phone reply ushort, then the
	/// message text to the end.
	/// </summary>
	public sealed class SendSMSReplyPacket : BasicInPacket
	{
		private bool toUser;
		private SMSReply userReply;
		private SMSSendReply phoneReply;
		private string message;

		public override string PacketName => "Send SMS Reply Packet";

		public bool ToUser => this.toUser;

		public SMSReply UserReply => this.userReply;

		public SMSSendReply PhoneReply => this.phoneReply;

		public string Message => this.message;

		public SendSMSReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.toUser = buf.Get() == 1;
			this.userReply = (SMSReply) buf.Get();
			this.phoneReply = (SMSSendReply) buf.GetUShort();
			this.message = Util.GetString(buf, buf.Size);
		}
	}
}
