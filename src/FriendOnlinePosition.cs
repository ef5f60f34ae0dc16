/*
 * Byte paging bounds, Start 0x00 and End 0xFF, the two ends of the byte range.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FriendOnlinePosition : byte
	{
		Start = 0x00,
		End = 0xFF
	}
}
