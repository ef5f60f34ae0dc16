/*
 * Byte result codes for cluster commands; Ok is 0, so a default value reads as Ok.
 */
namespace Jallevex.QQ.QQCore
{
	public enum ClusterCommandReply : byte
	{
		Ok = 0,
		NoSuchCluster = 2,
		ClusterRemoved = 3,
		NotTempClusterMember = 4,
		NotMember = 0xA
	}
}
