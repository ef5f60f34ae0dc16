namespace Jallevex.QQ.QQCore.Bean
{
	/// <summary>
	/// A cluster's details: cluster id uint, external id uint, type byte, creator uint, then the name
	/// as a length byte and that many bytes of text. The client fills these itself for temp clusters.
	/// </summary>
	public class ClusterInfo
	{
		private ClusterId clusterId;
		private uint externalId;
		private ClusterType type;
		private uint creator;
		private string name;

		public ClusterId ClusterId
		{
			get => this.clusterId;
			set => this.clusterId = value;
		}

		public uint ExternalId
		{
			get => this.externalId;
			set => this.externalId = value;
		}

		public ClusterType Type
		{
			get => this.type;
			set => this.type = value;
		}

		public uint Creator
		{
			get => this.creator;
			set => this.creator = value;
		}

		public string Name
		{
			get => this.name;
			set => this.name = value;
		}

		public void ReadBean(ByteBuffer buf)
		{
			this.clusterId = buf.GetUInt();
			this.externalId = buf.GetUInt();
			this.type = (ClusterType) buf.Get();
			this.creator = buf.GetUInt();
			// The int cast picks the length overload; a byte would be taken as a delimiter.
			this.name = Util.GetString(buf, (int) buf.Get());
		}
	}
}
