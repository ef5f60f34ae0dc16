/*
 * Byte contact visibility levels from Open (0, the default) to Close (2).
 */
namespace Jallevex.QQ.QQCore
{
	public enum ContactVisibility : byte
	{
		Open = 0,
		OnlyFriends = 1,
		Close = 2
	}
}
