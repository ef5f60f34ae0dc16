namespace Jallevex.QQ.QQCore.Bean
{
	/// <summary>
	/// One advanced search result: uin uint, gender byte, age byte, online byte (1 = online), face
	/// ushort, then the nick as a length byte and that many bytes of text.
	/// </summary>
	public struct AdvancedUserInfo
	{
		private Uin uin;
		private FriendGender gender;
		private byte age;
		private bool online;
		private ushort face;
		private string nick;

		public Uin Uin => this.uin;

		public FriendGender Gender => this.gender;

		public byte Age => this.age;

		public bool Online => this.online;

		public ushort Face => this.face;

		public string Nick => this.nick;

		public void ReadBean(ByteBuffer buf)
		{
			this.uin = (Uin) buf.GetUInt();
			this.gender = (FriendGender) buf.Get();
			this.age = buf.Get();
			this.online = buf.Get() == 1;
			this.face = buf.GetUShort();
			this.nick = Util.GetString(buf, (int) buf.Get());
		}
	}
}
