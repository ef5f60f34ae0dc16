/*
 * Byte login states; True is 0, so a default value reads as True.
 */
namespace Jallevex.QQ.QQCore
{
	public enum LoginState : byte
	{
		True = 0,
		Loging = 1,
		False = 2
	}
}
