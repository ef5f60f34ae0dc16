namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte message content kinds 0 to 3; Normal is 0 and so the default.
	/// </summary>
	public enum SMSContent : byte
	{
		Normal = 0x00,
		Words = 0x01,
		Picture = 0x02,
		RingTone = 0x03
	}
}
