namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using System;
	using System.Security.Cryptography;
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Login. On the wire: user.InitKey (16 bytes), then the body encrypted with it. Body: password
	/// block (nothing encrypted with user.PasswordKey, 16 bytes), LoginMode byte, token length
	/// byte, user.LoginToken.
	/// </summary>
	public sealed class LoginPacket : BasicOutPacket
	{
		private LoginMode loginMode;

		public override string PacketName
		{
			get { return "Login Packet"; }
		}

		public LoginMode LoginMode
		{
			get { return this.loginMode; }
			set { this.loginMode = value; }
		}

		/// <summary>
		/// Puts a fresh initial key in user.InitKey.
		/// </summary>
		public LoginPacket(QQUser user) : base(Command.Login, true, user)
		{
			this.loginMode = LoginMode.Normal;
			user.InitKey = new byte[16];
			using (RandomNumberGenerator random = RandomNumberGenerator.Create())
			{
				random.GetBytes(user.InitKey);
			}
		}

		/// <summary>
		/// Takes user.InitKey from the packet.
		/// </summary>
		public LoginPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected override byte[] EncryptBody(byte[] body)
		{
			byte[] cipher = Crypter.Encrypt(body, this.user.InitKey);
			byte[] data = new byte[16 + cipher.Length];
			Array.Copy(this.user.InitKey, data, 16);
			Array.Copy(cipher, 0, data, 16, cipher.Length);
			return data;
		}

		protected override byte[] DecryptBody(byte[] body)
		{
			this.user.InitKey = new byte[16];
			Array.Copy(body, this.user.InitKey, 16);
			byte[] cipher = new byte[body.Length - 16];
			Array.Copy(body, 16, cipher, 0, cipher.Length);
			return Crypter.Decrypt(cipher, this.user.InitKey);
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.Put(Crypter.Encrypt(new byte[0], this.user.PasswordKey));
			buf.Put((byte)this.loginMode);
			buf.Put((byte)this.user.LoginToken.Length);
			buf.Put(this.user.LoginToken);
		}
	}
}
