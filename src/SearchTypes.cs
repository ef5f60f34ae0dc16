namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte search types 0x30 and 0x31; no member is 0, so a default value matches neither.
	/// </summary>
	public enum SearchTypes : byte
	{
		Custom = 0x30,
		All = 0x31
	}
}
