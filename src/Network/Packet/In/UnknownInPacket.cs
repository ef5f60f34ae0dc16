namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	/// <summary>
	/// A packet with a command this library does not know; its body is not read.
	/// </summary>
	public sealed class UnknownInPacket : BasicInPacket
	{
		public override string PacketName => "Unknown In Packet";

		public UnknownInPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
		}
	}
}
