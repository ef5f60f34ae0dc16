/*
 * Byte markers for file transfer parts; none is 0, so a default value matches none.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FileInfos : byte
	{
		BasicInfo = 0x01,
		Data = 0x02,
		EOF = 0x03
	}
}
