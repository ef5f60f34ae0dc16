/*
 * Byte reply code for friend comment commands; Ok is 0, so a default value reads as Ok.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FriendCommentCommandReply : byte
	{
		Ok = 0x00
	}
}
