/*
 * Byte authorization actions at 0x30, 0x31 and 0x32; no member is 0.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FriendAuthRequest : byte
	{
		Approve = 0x30,
		Reject = 0x31,
		Request = 0x32
	}
}
