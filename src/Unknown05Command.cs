namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// 16-bit commands whose values equal the members of Command with the same names.
	/// </summary>
	public enum Unknown05Command : ushort
	{
		RequestAgent = 0x21,
		RequestFace = 0x22,
		Transfer = 0x23,
		BeginTransfer = 0x26
	}
}
