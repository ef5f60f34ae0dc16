/*
 * 16-bit step codes for file agent exchanges, numbered 1 through 6 with no zero member.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FileAgent : ushort
	{
		RequestAgent = 1,
		CheckIn = 2,
		Forward = 3,
		ForwardFinished = 4,
		ItIsTime = 5,
		IAmReady = 6
	}
}
