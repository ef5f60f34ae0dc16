/*
 * Byte codes choosing a cluster search by id or the demo list; no zero member.
 */
namespace Jallevex.QQ.QQCore
{
	public enum ClusterSearch : byte
	{
		ById = 1,
		DemoClusters = 2
	}
}
