/*
 * 16-bit command codes for client–server packets, with Unknown at 0xFFFF, the highest ushort
 * value.
 */
namespace Jallevex.QQ.QQCore
{
	public enum Command : ushort
	{
		Logout = 0x01,
		KeepAlive = 0x02,
		ModifyInfo = 0x04,
		SearchUser = 0x05,
		GetUserInfo = 0x06,
		AddFriend = 0x09,
		DeleteFriend = 0x0A,
		AddFriendAuth = 0x0B,
		ChangeStatus = 0x0D,
		AckSysMsg = 0x12,
		SendIM = 0x16,
		RecvIM = 0x17,
		RemoveSelf = 0x1C,
		RequestKey = 0x1D,
		RequestAgent = 0x21,
		RequestFace = 0x22,
		Transfer = 0x23,
		BeginTransfer = 0x26,
		/// <summary>
		/// Login shares 0x22 with RequestFace, and GetFriendList shares 0x26 with BeginTransfer.
		/// Each pair is one value, so a switch cannot have case labels for both members of a pair.
		/// </summary>
		Login = 0x22,
		GetFriendList = 0x26,
		GetFriendOnline = 0x27,
		SendSMS = 0x2D,
		ClusterCommand = 0x30,
		Test = 0x31,
		GroupDataOp = 0x3C,
		UploadFriendGrouping = 0x3D,
		FriendDataOp = 0x3E,
		DownloadFriendGrouping = 0x58,
		ClusterDataOp = 0x5F,
		AdvancedSearch = 0x61,
		RequestLoginToken = 0x62,
		RecvMsgSys = 128,
		RecvFriendChangeStatus = 129,
		
		Unknown = 0xFFFF
	}
}
