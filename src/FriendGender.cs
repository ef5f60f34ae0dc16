/*
 * Byte gender codes; Unknown is 0xFF, while default(FriendGender) is Male, which is 0.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FriendGender : byte
	{
		Male = 0,
		Female = 1,
		Unknown = 0xFF
	}
}
