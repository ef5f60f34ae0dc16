/*
 * Byte member-change subcommands whose values match ClusterMemberOperation's Add and Remove.
 */
namespace Jallevex.QQ.QQCore
{
	public enum ClusterSubCommand : byte
	{
		MemberAdd = 1,
		MemberRemove = 2
	}
}
