namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte transfer kinds, File 101 and Face 107; no member is 0.
	/// </summary>
	public enum TransferTypes : byte
	{
		File = 101,
		Face = 107
	}
}
