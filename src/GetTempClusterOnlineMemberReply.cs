/*
 * Byte reply code for temp-cluster online members; Ok is 0, so a default value reads as Ok.
 */
namespace Jallevex.QQ.QQCore
{
	public enum GetTempClusterOnlineMemberReply : byte
	{
		Ok = 0
	}
}
