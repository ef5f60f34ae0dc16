namespace Jallevex.QQ.QQCore.Bean
{
	/// <summary>
	/// A friend or cluster member: uin uint, face ushort, age byte, gender byte, then the nick as a
	/// length byte and that many bytes of text.
	/// </summary>
	public class QQFriend
	{
		private Uin uin;
		private ushort face;
		private byte age;
		private FriendGender gender;
		private string nick;

		public Uin Uin => this.uin;

		public ushort Face => this.face;

		public byte Age => this.age;

		public FriendGender Gender => this.gender;

		public string Nick => this.nick;

		public void ReadBean(ByteBuffer buf)
		{
			this.uin = (Uin) buf.GetUInt();
			this.face = buf.GetUShort();
			this.age = buf.Get();
			this.gender = (FriendGender) buf.Get();
			this.nick = Util.GetString(buf, (int) buf.Get());
		}
	}
}
