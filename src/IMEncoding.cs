/*
 * 16-bit text encoding codes under locale-style names; en_US is 0 and so the default.
 */
namespace Jallevex.QQ.QQCore
{
	public enum IMEncoding : ushort
	{
		zh_CN = 0x8602,
		en_US = 0,
		zh_TW = 0x8603
	}
}
