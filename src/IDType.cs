/*
 * Byte id kinds, Friend 0x01 and Cluster 0x04; no member is 0.
 */
namespace Jallevex.QQ.QQCore
{
	public enum IDType : byte
	{
		Friend = 0x01,
		Cluster = 0x04
	}
}
