namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte subcommand with a single member, GetClusterOnlineMember, at 1.
	/// </summary>
	public enum SubCommand : byte
	{
		GetClusterOnlineMember = 1
	}
}
