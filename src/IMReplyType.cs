/*
 * Byte reply kinds that NormalIM.ReadBean reads by cast: Normal is 1, AutoReply is 2.
 */
namespace Jallevex.QQ.QQCore
{
	public enum IMReplyType : byte
	{
		Normal = 0x01,
		AutoReply = 0x02
	}
}
