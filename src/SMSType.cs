namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte message types; Normal is 0x00 and so the default, HandFree is 0x20.
	/// </summary>
	public enum SMSType : byte
	{
		HandFree = 0x20,
		Normal = 0x00
	}
}
