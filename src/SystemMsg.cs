namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// 16-bit system message kinds; no member has a value from 5 to 8.
	/// </summary>
	public enum SystemMsg : ushort
	{
		BeanAdded = 0x0001,
		AddRequest = 0x0002,
		AddApproved = 0x0003,
		AddRejected = 0x0004,
		UpdateHint = 0x0009
	}
}
