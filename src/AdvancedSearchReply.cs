/*
 * Byte reply codes for advanced search; Ok is 0 and so the default, End is 1.
 */
namespace Jallevex.QQ.QQCore
{
	public enum AdvancedSearchReply : byte
	{
		Ok = 0,
		End = 1
	}
}
