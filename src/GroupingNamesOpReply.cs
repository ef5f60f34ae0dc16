/*
 * Byte reply code for grouping name operations; Ok is 0, so a default value reads as Ok.
 */
namespace Jallevex.QQ.QQCore
{
	public enum GroupingNamesOpReply : byte
	{
		Ok = 0x00
	}
}
