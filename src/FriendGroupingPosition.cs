/*
 * Uint start position for grouping downloads; Start is 0, the same as a default value.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FriendGroupingPosition : uint
	{
		Start = 0
	}
}
