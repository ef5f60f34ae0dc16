/*
 * Byte codes for a cluster's join policy; no member is 0, so a default value matches none.
 */
namespace Jallevex.QQ.QQCore
{
	public enum ClusterAuth : byte
	{
		NoAuth = 1,
		Need = 2,
		NoJoin = 3
	}
}
