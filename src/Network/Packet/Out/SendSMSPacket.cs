/*
 * Builds a request to send a short message to another user. PutBody writes Receiver as an unsigned
 * int, then Message as text with no length field, so the text runs to the body's end.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Send SMS. Body: Receiver uint, Message text to end.
	/// </summary>
	public sealed class SendSMSPacket : BasicOutPacket
	{
		private uint receiver;
		private string message;

		public override string PacketName
		{
			get { return "Send SMS Packet"; }
		}

		public uint Receiver
		{
			get { return this.receiver; }
			set { this.receiver = value; }
		}

		public string Message
		{
			get { return this.message; }
			set { this.message = value; }
		}

		public SendSMSPacket(QQUser user) : base(Command.SendSMS, true, user)
		{
			// Message starts empty rather than null, so PutBody can run before it is set; Receiver
			// starts at zero.
			this.message = string.Empty;
		}

		public SendSMSPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.PutUInt(this.receiver);
			buf.Put(Util.GetBytes(this.message));
		}
	}
}
