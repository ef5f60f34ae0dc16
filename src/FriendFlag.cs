/*
 * Byte flags 0x01, 0x10 and 0x20 use separate bits, so they can be combined with bitwise OR.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FriendFlag : byte
	{
		QQMember = 0x01,
		MobilePhone = 0x10,
		MobilePhoneBind = 0x20
	}
}
