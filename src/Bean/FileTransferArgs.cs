namespace Jallevex.QQ.QQCore.Bean
{
	/// <summary>
	/// How a file offer or its acceptance reaches the sender: transfer type byte, connection type byte,
	/// internet ip 4 bytes, internet port ushort.
	/// </summary>
	public struct FileTransferArgs
	{
		private TransferTypes transferType;
		private TransferFlag connectionType;
		private byte[] internetIp;
		private ushort internetPort;

		public TransferTypes TransferType => this.transferType;

		public TransferFlag ConnectionType => this.connectionType;

		public byte[] InternetIp => this.internetIp;

		public ushort InternetPort => this.internetPort;

		public void ReadBean(ByteBuffer buf)
		{
			this.transferType = (TransferTypes) buf.Get();
			this.connectionType = (TransferFlag) buf.Get();
			this.internetIp = new byte[4];
			buf.Get(this.internetIp);
			this.internetPort = buf.GetUShort();
		}
	}
}
