/*
 * Byte reply code for grouping downloads; Ok is 0, so a default value reads as Ok.
 */
namespace Jallevex.QQ.QQCore
{
	public enum DownloadFriendGroupingReply : byte
	{
		Ok = 0
	}
}
