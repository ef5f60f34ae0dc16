using System;

namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// One account on one connection: its number, transport and the keys and tokens that the login
	/// and the file agent hand out.
	/// </summary>
	public class QQUser
	{
		private readonly uint uin;
		private readonly byte[] passwordKey;
		private bool udp;
		private byte[] initKey;
		private byte[] sessionKey;
		private byte[] loginToken;
		private byte[] fileAgentKey;
		private byte[] fileAgentToken;

		/// <summary>
		/// The password key is MD5 of MD5 of the password's bytes.
		/// </summary>
		public QQUser(uint uin, byte[] password)
		{
			this.uin = uin;
			this.passwordKey = Util.DoMD5(Util.DoMD5(password));
		}

		public QQUser(uint uin, string password) : this(uin, Util.GetBytes(password))
		{
		}

		public uint Uin
		{
			get { return this.uin; }
		}

		public bool Udp
		{
			get { return this.udp; }
			set { this.udp = value; }
		}

		public byte[] PasswordKey
		{
			get { return this.passwordKey; }
		}

		/// <summary>
		/// The fresh key a login request carries; a wrong-password reply comes encrypted with it.
		/// </summary>
		public byte[] InitKey
		{
			get { return this.initKey; }
			set { this.initKey = value; }
		}

		public byte[] SessionKey
		{
			get { return this.sessionKey; }
			set { this.sessionKey = value; }
		}

		public byte[] LoginToken
		{
			get { return this.loginToken; }
			set { this.loginToken = value; }
		}

		public byte[] FileAgentKey
		{
			get { return this.fileAgentKey; }
			set { this.fileAgentKey = value; }
		}

		public byte[] FileAgentToken
		{
			get { return this.fileAgentToken; }
			set { this.fileAgentToken = value; }
		}
	}
}
