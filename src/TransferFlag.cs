namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte transfer modes: value 2 marks TCP and value 1 the Direct variants, and DirectTCP (3)
	/// combines both.
	/// </summary>
	public enum TransferFlag : byte
	{
		UDP = 0,
		DirectUDP = 1,
		TCP = 2,
		DirectTCP = 3
	}
}
