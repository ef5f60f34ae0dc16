/*
 * 16-bit file agent replies: Approved is 0 and so the default, Redirected is 1.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FileAgentReply : ushort
	{
		Approved = 0,
		Redirected = 1
	}
}
