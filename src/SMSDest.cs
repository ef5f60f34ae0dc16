namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte recipient kinds: bound (0, the default) or unbound (1).
	/// </summary>
	public enum SMSDest : byte
	{
		BindUser = 0,
		NonbindUser = 1
	}
}
