namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	/// <summary>
	/// Body: one byte, 0 when the details were changed.
	/// </summary>
	public sealed class ModifyInfoReplyPacket : BasicInPacket
	{
		private bool success;

		public override string PacketName => "Modify Info Reply Packet";

		public bool Success => this.success;

		public ModifyInfoReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.success = buf.Get() == 0;
		}
	}
}
