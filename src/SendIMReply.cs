namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte reply code for sending a message; Ok is 0, so a default value reads as Ok.
	/// </summary>
	public enum SendIMReply : byte
	{
		Ok = 0x00
	}
}
