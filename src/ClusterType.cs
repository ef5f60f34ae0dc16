/*
 * Byte cluster kinds; Peramnent and MultiTalk share the value 1, so they compare equal.
 */
namespace Jallevex.QQ.QQCore
{
	public enum ClusterType : byte
	{
		Peramnent = 0x01,
		MultiTalk = 0x01,
		DiscusstionGroup = 0x02
	}
}
