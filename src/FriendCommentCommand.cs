/*
 * Byte subcommands for friend comments; BatchDownload is 0 and thus the default.
 */
namespace Jallevex.QQ.QQCore
{
	public enum FriendCommentCommand : byte
	{
		BatchDownload = 0x00,
		Upload = 0x01,
		Remove = 0x02,
		Download = 0x03
	}
}
