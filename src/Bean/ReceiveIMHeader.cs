namespace Jallevex.QQ.QQCore.Bean
{
	/// <summary>
	/// The 20 bytes that open every received message: sender uint, receiver uint, sequence uint,
	/// sender ip 4 bytes, sender port ushort, type ushort.
	/// </summary>
	public struct ReceiveIMHeader
	{
		private uint sender;
		private uint receiver;
		private uint sequence;
		private byte[] senderIp;
		private ushort senderPort;
		private RecvIM type;

		public uint Sender => this.sender;

		public uint Receiver => this.receiver;

		public uint Sequence => this.sequence;

		public byte[] SenderIp => this.senderIp;

		public ushort SenderPort => this.senderPort;

		public RecvIM Type => this.type;

		public void ReadBean(ByteBuffer buf)
		{
			this.sender = buf.GetUInt();
			this.receiver = buf.GetUInt();
			this.sequence = buf.GetUInt();
			this.senderIp = new byte[4];
			buf.Get(this.senderIp);
			this.senderPort = buf.GetUShort();
			this.type = (RecvIM) buf.GetUShort();
		}
	}
}
