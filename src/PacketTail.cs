namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte packet tail markers 0x03 and 0x05; no member is 0.
	/// </summary>
	public enum PacketTail : byte
	{
		Basic = 0x03,
		Unknown05 = 0x05
	}
}
