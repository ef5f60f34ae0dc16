namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte reply code for grouping uploads; Ok is 0, so a default value reads as Ok.
	/// </summary>
	public enum UploadFriendGroupingReply : byte
	{
		Ok = 0
	}
}
