namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Friend remark operations. Body: SubCommand byte, Uin uint (for BatchDownload the uin to
	/// start after, 0 first); for Upload the Remark follows: Name, Mobile, Telephone, Address,
	/// Email, Zipcode, Note, each a length byte and its text (null is length 0).
	/// </summary>
	public sealed class FriendCommentCommandPacket : BasicOutPacket
	{
		private FriendCommentCommand subCommand;
		private uint uin;
		private FriendRemark remark;

		public override string PacketName
		{
			get { return "Friend Comment Command Packet"; }
		}

		public FriendCommentCommand SubCommand
		{
			get { return this.subCommand; }
			set { this.subCommand = value; }
		}

		public uint Uin
		{
			get { return this.uin; }
			set { this.uin = value; }
		}

		public FriendRemark Remark
		{
			get { return this.remark; }
			set { this.remark = value; }
		}

		public FriendCommentCommandPacket(QQUser user) : base(Command.FriendDataOp, true, user)
		{
		}

		public FriendCommentCommandPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.Put((byte)this.subCommand);
			buf.PutUInt(this.uin);
			if (this.subCommand != FriendCommentCommand.Upload)
			{
				return;
			}
			string[] fields = { this.remark.Name, this.remark.Mobile, this.remark.Telephone, this.remark.Address, this.remark.Email, this.remark.Zipcode, this.remark.Note };
			foreach (string field in fields)
			{
				byte[] text = Util.GetBytes(field ?? string.Empty);
				buf.Put((byte)text.Length);
				buf.Put(text);
			}
		}
	}
}
