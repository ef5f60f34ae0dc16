namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte presence codes; FriendStatus reads one by cast and tests it against Online and Away.
	/// </summary>
	public enum Status : byte
	{
		Online = 0x0A,
		Offline = 0x14,
		Away = 0x1E,
		Hidden = 0x28
	}
}
