namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte hello kinds 0 to 3; InSame is 0 and thus the default.
	/// </summary>
	public enum TransferHello : byte
	{
		InSame = 0,
		InToOut = 1,
		OutToIn = 2,
		AllOut = 3
	}
}
