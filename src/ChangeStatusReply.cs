/*
 * Byte reply code for a status change; Ok is 0x30, and no member is 0.
 */
namespace Jallevex.QQ.QQCore
{
	public enum ChangeStatusReply : byte
	{
		Ok = 0x30
	}
}
