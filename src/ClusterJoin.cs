/*
 * Byte outcomes of a join request, starting at 1, so a default value matches none.
 */
namespace Jallevex.QQ.QQCore
{
	public enum ClusterJoin : byte
	{
		Ok = 1,
		NeedAuth = 2,
		Denied = 3
	}
}
