/*
 * Holds one friend's online record as read from a buffer: a FriendStatus followed by fixed fields,
 * exposed only through read-only properties.
 */
namespace Jallevex.QQ.QQCore.Bean
{
	public struct FriendOnlineEntry
	{
		private FriendStatus status;
		private ushort unknown1;
		private byte extFlag;
		private byte commFlag;
		private ushort unknown2;
		private byte ending;
		public FriendStatus Status
		{
			get
			{
				return this.status;
			}
		}
		public ushort Unknown1
		{
			get
			{
				return this.unknown1;
			}
		}
		public byte ExtFlag
		{
			get
			{
				return this.extFlag;
			}
		}
		public byte CommFlag
		{
			get
			{
				return this.commFlag;
			}
		}
		public ushort Unknown2
		{
			get
			{
				return this.unknown2;
			}
		}
		public byte Ending
		{
			get
			{
				return this.ending;
			}
		}
		/// <summary>
		/// Reads fields in order: the status, then 7 more bytes (2+1+1+2+1). The buffer must
		/// already sit at the start of the status.
		/// </summary>
		public void readBean(ByteBuffer buf)
		{
			this.status = new FriendStatus();
			this.status.ReadBean(buf);
			this.unknown1 = buf.GetUShort();
			this.extFlag = buf.Get();
			this.commFlag = buf.Get();
			this.unknown2 = buf.GetUShort();
			this.ending = buf.Get();
		}
	}
}
