/*
 * Parses one page of advanced user-search results. After the base constructor decrypts the body,
 * ParseBody reads the reply code and page number, then reads AdvancedUserInfo records until the
 * buffer is used up. Finished reports whether this page is the last one.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	using System.Collections;
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Body: reply code byte (End when no further page follows), page ushort, then user records to the
	/// end.
	/// </summary>
	public sealed class AdvancedSearchUserReplyPacket : BasicInPacket
	{
		private AdvancedSearchReply replyCode;
		private ushort page;
		private AdvancedUserInfo[] users;

		public override string PacketName => "Advanced Search User Reply Packet";

		public AdvancedSearchReply ReplyCode => this.replyCode;

		public ushort Page => this.page;

		public AdvancedUserInfo[] Users => this.users;

		public bool Finished => this.replyCode == AdvancedSearchReply.End;

		public AdvancedSearchUserReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.replyCode = (AdvancedSearchReply) buf.Get();
			this.page = buf.GetUShort();
			ArrayList userList = new ArrayList();
			// A body of exactly three bytes gives an empty array. A truncated last record makes
			// ByteBuffer throw instead of keeping partial data.
			while (buf.HasRemaining)
			{
				AdvancedUserInfo item = new AdvancedUserInfo();
				item.ReadBean(buf);
				userList.Add(item);
			}
			this.users = (AdvancedUserInfo[]) userList.ToArray(typeof(AdvancedUserInfo));
		}
	}
}
