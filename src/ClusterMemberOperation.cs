/*
 * Byte codes Add 1 and Remove 2, the same values as ClusterSubCommand's MemberAdd and
 * MemberRemove.
 */
namespace Jallevex.QQ.QQCore
{
	public enum ClusterMemberOperation : byte
	{
		Add = 1,
		Remove = 2
	}
}
