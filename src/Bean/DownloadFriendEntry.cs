/*
 * Reads one friend-grouping entry from a buffer: a four-byte Uin, a one-byte ID type, then a byte
 * holding the group.
 */
using System;

namespace Jallevex.QQ.QQCore.Bean
{
	public struct DownloadFriendEntry
	{
		private Uin uin;
		private IDType type;		
		private int group;	
		
		public bool IsCluster
		{
			get { return type == IDType.Cluster; }
		}
		
		public Uin Uin
		{
			get { return uin; }
		}
		
		public IDType Type
		{
			get { return type; }
		}
		
		public int Group		
		{
			get { return group; }
		}
		
		public void ReadBean(ByteBuffer buf)
		{
			uin = (Uin)buf.GetUInt();
			type = (IDType)buf.Get();
			// Drops the low two bits, so a byte of 0x0C gives group 3.
			group = buf.Get() >> 2;
		}
	}
}
