/*
 * Int show-or-hide flag; Hide is 0, so a default value means Hide.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FakeCam : int
	{
		Show = 1,
		Hide = 0
	}
}
