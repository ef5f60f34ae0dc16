namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Logout, sent without an ack request. Body: empty.
	/// </summary>
	public sealed class LogoutPacket : BasicOutPacket
	{
		public override string PacketName
		{
			get { return "Logout Packet"; }
		}

		public LogoutPacket(QQUser user) : base(Command.Logout, false, user)
		{
		}

		public LogoutPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
		}
	}
}
