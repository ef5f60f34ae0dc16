namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Byte reply codes; Ok is 0, and no member has the value 2 or 3.
	/// </summary>
	public enum SMSReply : byte
	{
		Ok = 0x00,
		Nonbind = 0x01,
		FriendNonBind = 0x04
	}
}
