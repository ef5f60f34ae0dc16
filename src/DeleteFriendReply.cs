/*
 * Byte reply code for deleting a friend; Ok is 0, so a default value reads as Ok.
 */
namespace Jallevex.QQ.QQCore
{
	public enum DeleteFriendReply : byte
	{
		Ok = 0x00
	}
}
