/*
 * Byte subcommands to download (1) or upload (2) groupings; no member is 0.
 */
namespace Jallevex.QQ.QQCore
{
	public enum GroupingSubCommand : byte
	{
		DownloadGrouping = 1,
		UploadGrouping = 2
	}
}
