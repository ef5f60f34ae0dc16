namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	/// <summary>
	/// Body: type ushort, from uint, to uint, then the message text to the end.
	/// </summary>
	public sealed class SystemNotificationPacket : BasicInPacket
	{
		private SystemMsg type;
		private uint from;
		private uint to;
		private string message;

		public override string PacketName => "System Notification Packet";

		public SystemMsg Type => this.type;

		public uint From => this.from;

		public uint To => this.to;

		public string Message => this.message;

		public SystemNotificationPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.type = (SystemMsg) buf.GetUShort();
			this.from = buf.GetUInt();
			this.to = buf.GetUInt();
			this.message = Util.GetString(buf, buf.Size);
		}
	}
}
