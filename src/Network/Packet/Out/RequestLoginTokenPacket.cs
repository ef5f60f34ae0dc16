namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Request Login Token, the one packet sent before any key is known, so its body stays plain.
	/// Body: empty.
	/// </summary>
	public sealed class RequestLoginTokenPacket : BasicOutPacket
	{
		public override string PacketName
		{
			get { return "Request Login Token Packet"; }
		}

		public RequestLoginTokenPacket(QQUser user) : base(Command.RequestLoginToken, true, user)
		{
		}

		public RequestLoginTokenPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected override byte[] EncryptBody(byte[] body)
		{
			return body;
		}

		protected override byte[] DecryptBody(byte[] body)
		{
			return body;
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
		}
	}
}
