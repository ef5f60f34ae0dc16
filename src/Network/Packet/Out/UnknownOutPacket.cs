namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// A client packet of a command or sub-command the parser does not know, as the server reads
	/// it; its decrypted body stays in Body. Body: anything.
	/// </summary>
	public sealed class UnknownOutPacket : BasicOutPacket
	{
		public override string PacketName
		{
			get { return "Unknown Out Packet"; }
		}

		public UnknownOutPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
		}
	}
}
