namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte packet header markers; P2P is 0 and thus the default.
	/// </summary>
	public enum PacketHeader : byte
	{
		P2P = 0x00,
		Basic = 0x02,
		Unknown03 = 0x03,
		Unknown04 = 0x04,
		Unknown05 = 0x05
	}
}
