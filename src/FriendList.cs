/*
 * Byte choice between unsorted (0, the default) and sorted friend lists.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FriendList : byte
	{
		Unsorted = 0,
		Sorted = 1
	}
}
