namespace Jallevex.QQ.QQCore.Network.Packet._05
{
	/// <summary>
	/// Plain body: session id uint, file name as a length byte and that many bytes of text, MD5 of the
	/// file name 16 bytes, image length uint, MD5 of the image 16 bytes, data length ushort, the data.
	/// </summary>
	public sealed class TransferReplyPacket : _05InPacket
	{
		private uint sessionId;
		private string fileName;
		private byte[] fileNameMD5;
		private uint imageLength;
		private byte[] md5;
		private byte[] data;

		public override string PacketName => "Transfer Reply Packet";

		protected internal override int CryptographStart => -1;

		public uint SessionId => this.sessionId;

		public string FileName => this.fileName;

		public byte[] FileNameMD5 => this.fileNameMD5;

		public uint ImageLength => this.imageLength;

		public byte[] Md5 => this.md5;

		public byte[] Data => this.data;

		public TransferReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.sessionId = buf.GetUInt();
			this.fileName = Util.GetString(buf, (int) buf.Get());
			this.fileNameMD5 = new byte[16];
			buf.Get(this.fileNameMD5);
			this.imageLength = buf.GetUInt();
			this.md5 = new byte[16];
			buf.Get(this.md5);
			this.data = new byte[buf.GetUShort()];
			buf.Get(this.data);
		}
	}
}
