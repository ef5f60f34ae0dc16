namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Int transfer policies 0 to 4; SameLan is 0 and thus the default.
	/// </summary>
	public enum TransferPolicy : int
	{
		SameLan = 0,
		Wan = 1,
		In = 2,
		Out = 3,
		AllBehind = 4
	}
}
