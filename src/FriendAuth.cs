/*
 * Byte friend authorization policies; NoAuth is 0 and so the default, and no member has the value
 * 2.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FriendAuth : byte
	{
		NoAuth = 0,
		NeedAuth = 1,
		NoJoin = 3
	}
}
