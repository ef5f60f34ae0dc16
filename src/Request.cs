namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte key request kinds 0x03 and 0x04; no member is 0.
	/// </summary>
	public enum Request : byte
	{
		UnknownKey = 0x03,
		FileAgentKey = 0x04
	}
}
