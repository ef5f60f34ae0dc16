/*
 * 16-bit content kinds; no zero member, so a default value matches neither.
 */
namespace Jallevex.QQ.QQCore
{
	public enum ContentType : ushort
	{
		Default = 0x01,
		Rich = 0x02
	}
}
