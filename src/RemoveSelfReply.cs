/*
 * Byte reply code for removing oneself; Ok is 0, so a default value reads as Ok.
 */
namespace Jallevex.QQ.QQCore
{
	public enum RemoveSelfReply : byte
	{
		Ok = 0x00
	}
}
