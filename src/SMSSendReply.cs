namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// 16-bit send results; Ok is 0, and no member has the value 1 or 2.
	/// </summary>
	public enum SMSSendReply : ushort
	{
		Ok = 0,
		InvalidNumber = 3
	}
}
