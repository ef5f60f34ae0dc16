namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	using System.Collections;
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Body: finished byte (1 on the last page), then user records to the end, each closed by 0x1F.
	/// </summary>
	public sealed class SearchUserReplyPacket : BasicInPacket
	{
		private bool finished;
		private UserInfo[] users;

		public override string PacketName => "Search User Reply Packet";

		public bool Finished => this.finished;

		public UserInfo[] Users => this.users;

		public SearchUserReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.finished = buf.Get() == 1;
			ArrayList userList = new ArrayList();
			while (buf.HasRemaining)
			{
				UserInfo item = new UserInfo();
				item.ReadBean(buf);
				userList.Add(item);
			}
			this.users = (UserInfo[]) userList.ToArray(typeof(UserInfo));
		}
	}
}
