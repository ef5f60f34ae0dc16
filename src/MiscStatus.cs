/*
 * Byte status bit; HavingVideo is 0x01, and no member stands for 0.
 */
namespace Jallevex.QQ.QQCore
{
	public enum MiscStatus : byte
	{
		HavingVideo = 0x01
	}
}
