/*
 * Byte login modes whose values equal Status.Online and Status.Hidden, so a numeric cast maps
 * between them.
 */
namespace Jallevex.QQ.QQCore
{
	public enum LoginMode : byte
	{
		Normal = 0x0A,
		Hidden = 0x28
	}
}
