namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	/// <summary>
	/// Body: reply code byte; Ok: the session key 16 bytes; Redirect: ip 4 bytes, port ushort;
	/// PasswordError: the message text to the end; any other code: nothing. Encrypted with the password
	/// key, or with the request's initial key when the password was wrong.
	/// </summary>
	public sealed class LoginReplyPacket : BasicInPacket
	{
		private LoginReply replyCode;
		private byte[] sessionKey;
		private byte[] redirectIp;
		private int redirectPort;
		private string message;

		public override string PacketName => "Login Reply Packet";

		public LoginReply ReplyCode => this.replyCode;

		public byte[] SessionKey => this.sessionKey;

		public byte[] RedirectIp => this.redirectIp;

		public int RedirectPort => this.redirectPort;

		public string Message => this.message;

		public LoginReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected override byte[] DecryptBody(byte[] body)
		{
			return Crypter.Decrypt(body, this.user.PasswordKey) ?? Crypter.Decrypt(body, this.user.InitKey);
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.replyCode = (LoginReply) buf.Get();
			switch (this.replyCode)
			{
				case LoginReply.Ok:
					this.sessionKey = new byte[16];
					buf.Get(this.sessionKey);
					break;
				case LoginReply.Redirect:
					this.redirectIp = new byte[4];
					buf.Get(this.redirectIp);
					this.redirectPort = buf.GetUShort();
					break;
				case LoginReply.PasswordError:
					this.message = Util.GetString(buf, buf.Size);
					break;
			}
		}
	}
}
