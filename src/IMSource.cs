/*
 * Byte message source kinds 0 to 3; Friend is 0 and so the default.
 */
namespace Jallevex.QQ.QQCore
{
	public enum IMSource : byte
	{
		Friend = 0,
		System = 1,
		Cluster = 2,
		SMS = 3
	}
}
