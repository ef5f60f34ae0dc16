/*
 * Byte reply code for friend authorization; Ok is 48 (0x30), and no member is 0.
 */
namespace Jallevex.QQ.QQCore
{
	public enum AddFriendAuthReply : byte
	{
		Ok = 48
	}
}
