namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte system message kind with a single member, KickOut, at 0x01.
	/// </summary>
	public enum SystemIM : byte
	{
		KickOut = 0x01
	}
}
