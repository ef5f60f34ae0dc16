namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte reply code for login token requests; Ok is 0, so a default value reads as Ok.
	/// </summary>
	public enum RequestLoginTokenReply : byte
	{
		Ok = 0
	}
}
