/*
 * 16-bit kinds of received messages, written partly in hex and partly in decimal. No member is 0,
 * so a default value matches none.
 */
namespace Jallevex.QQ.QQCore
{
	public enum RecvIM : ushort
	{
		Friend = 0x09,
		Stranger = 0x0a,
		SMS = 0x0B,
		MobileQQ = 19,
		UnknownClusterIM = 32,
		AddedToCluster = 33,
		DeleteFromCluster = 34,
		RequestJoinCluster = 35,
		ApproveJoinCluster = 36,
		RejectJoinCluster = 37,
		CreateCluster = 38,
		TempClusterIM = 42,
		ClusterIM = 43,
		SystemMsg = 48
	}
}
