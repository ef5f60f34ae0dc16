/*
 * Byte login outcomes; Ok is 0 and so the default, and no member has a value from 2 to 4.
 */
namespace Jallevex.QQ.QQCore
{
	public enum LoginReply : byte
	{
		Ok = 0,
		Redirect = 1,
		PasswordError = 5
	}
}
