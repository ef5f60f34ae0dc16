/*
 * Holds one friend's status record, filled in place by ReadBean from a ByteBuffer and exposed
 * through read-only properties.
 */
namespace Jallevex.QQ.QQCore.Bean
{
	public struct FriendStatus
	{
		private Uin uin;
		private byte unknown1;
		private byte[] ip;
		private uint port;
		private byte unknown2;
		private Status status;
		private ushort unknown3;
		private byte[] unknownKey;

		public bool Online
		{
			// Online and Away test exact values, so Hidden, Offline or any unlisted byte makes
			// both false.
			get{return (status == Status.Online);}
		}

		public bool Away
		{
			get{return (status == Status.Away);}
		}

        public Uin Uin
        {
            get{return uin;}
        }

        public byte Unknown1
        {
            get{return unknown1;}
        }

        public byte[] Ip
        {
            get{return ip;}
        }
        
        public uint Port
        {
            get{return port;}
        }

        public byte Unknown2
        {
            get{return unknown2;}
        }

        public Status Status
        {
            get{return status;}
        }

        public ushort Unknown3
        {
            get{return unknown3;}
        }

        public byte[] UnknownKey
        {
            get{return unknownKey;}
        }

		/// <summary>
		/// Reads fields in wire order: uin, one byte, a 4-byte IP, a ushort port, one byte, the
		/// status byte, a ushort, then a 16-byte key. Call it on a variable, because a call on a
		/// copy fills only the copy.
		/// </summary>
		public void ReadBean(ByteBuffer buf)
		{
			uin = (Uin)buf.GetUInt();
			unknown1 = buf.Get();
			ip = new byte[4];
			buf.Get(ip);
			port = buf.GetUShort();
			unknown2 = buf.Get();
			status = (Status)buf.Get();
			unknown3 = buf.GetUShort();
			unknownKey = new byte[16];
			buf.Get(unknownKey);
		}
	}
}
