namespace Jallevex.QQ.QQCore.Bean
{
	/// <summary>
	/// What follows the receive header of a friend's or stranger's message: sender version ushort,
	/// sub-type ushort.
	/// </summary>
	public struct NormalIMHeader
	{
		private ClientVersion senderVersion;
		private IMSubType type;

		public ClientVersion SenderVersion => this.senderVersion;

		public IMSubType Type => this.type;

		public void ReadBean(ByteBuffer buf)
		{
			this.senderVersion = (ClientVersion) buf.GetUShort();
			this.type = (IMSubType) buf.GetUShort();
		}
	}
}
