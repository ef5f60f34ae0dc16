namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte reply code for key requests; Ok is 0, so a default value reads as Ok.
	/// </summary>
	public enum RequestKeyReply : byte
	{
		Ok = 0x00
	}
}
