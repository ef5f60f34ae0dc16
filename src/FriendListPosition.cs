namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// 16-bit paging bounds, Start 0x0000 and End 0xFFFF, the two ends of the ushort range.
	/// </summary>
	public enum FriendListPosition : ushort
	{
		Start = 0x0000,
		End = 0xFFFF
	}
}
