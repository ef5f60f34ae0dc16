namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	/// <summary>
	/// Body: number of users online uint, the client's ip as the server sees it 4 bytes, its port
	/// ushort.
	/// </summary>
	public sealed class KeepAliveReplyPacket : BasicInPacket
	{
		private uint onlines;
		private string ip;
		private uint port;

		public override string PacketName => "Keep Alive Reply Packet";

		public uint Onlines => this.onlines;

		/// <summary>
		/// Dotted, as "127.0.0.1".
		/// </summary>
		public string Ip => this.ip;

		public uint Port => this.port;

		public KeepAliveReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.onlines = buf.GetUInt();
			this.ip = string.Format("{0}.{1}.{2}.{3}", buf.Get(), buf.Get(), buf.Get(), buf.Get());
			this.port = buf.GetUShort();
		}
	}
}
