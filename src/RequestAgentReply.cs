namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// 16-bit agent request outcomes; Ok is 0 and so the default, and no member has the value 2.
	/// </summary>
	public enum RequestAgentReply : ushort
	{
		Ok = 0,
		Redirect = 1,
		TooLong = 3
	}
}
