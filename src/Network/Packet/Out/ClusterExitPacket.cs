/*
 * Builds the cluster command for exiting a cluster, writing the sub-command and then the cluster
 * id.
 */
using Jallevex.QQ.QQCore.Bean;
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	public sealed class ClusterExitPacket : ClusterCommandPacket
	{
		public override string PacketName
		{
			get
			{
				return "Cluster Exit Packet";
			}
		}
		public ClusterExitPacket(QQUser user) : base(user, ClusterCommand.ExitCluster)
		{
		}
		public ClusterExitPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user, ClusterCommand.ExitCluster)
		{
		}
		/// <summary>
		/// clusterId is inherited and must be set before PutBody runs.
		/// </summary>
		internal protected override void PutBody(ByteBuffer buf)
		{
			buf.PutClusterCommand(this.SubCommand);
			buf.PutUInt(this.clusterId.Id);
		}
	}
}
