/*
 * Byte codes for cluster authorization steps 1 to 3; no member is 0.
 */
namespace Jallevex.QQ.QQCore
{
	public enum ClusterAuthReply : byte
	{
		Request = 1,
		Approve = 2,
		Reject = 3
	}
}
