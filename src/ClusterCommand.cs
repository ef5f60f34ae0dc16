/*
 * Byte subcommands for cluster operations: 1 to 0x0C for regular clusters, 0x1A, and 0x30 to 0x37
 * for the temp-cluster members.
 */
namespace Jallevex.QQ.QQCore
{
	public enum ClusterCommand : byte
	{
		CreateCluster = 1,
		ModifyMember = 2,
		ModifyClusterInfo = 3,
		GetClusterInfo = 4,
		ActivateCluster = 5,
		SearchCluster = 6,
		JoinCluster = 7,
		JoinClusterAuth = 8,
		ExitCluster = 9,
		SendIM = 0xA,
		GetOnlineMember = 0xB,
		GetMemberInfo = 0xC,
		SendIMEx = 0x1A,
		CreateTempCluster = 0x30,
		ModifyTempClusterMember = 0x31,
		ExitTempCluster = 0x32,
		GetTempCluster = 0x33,
		SendTempClusterIM = 0x35,
		GetTempClusterMembers = 0x37,
		/// <summary>
		/// Unknown takes the top byte value 0xFF, set well apart from every other code.
		/// </summary>
		Unknown = 0xFF
	}
}
