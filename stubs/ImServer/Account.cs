// Part of the stand-in for the IM server, which cannot be had.
using System.Collections.Generic;
using Jallevex.QQ.QQCore;

namespace ImServer
{
	/// <summary>
	/// One number of the users file and all the server keeps for it: password, authorisation
	/// setting, friends, contact info, groupings, group names, remarks and, while online, its
	/// session.
	/// </summary>
	public class Account
	{
		public const int InfoFields = 12;

		public uint Uin;
		public string Password;
		public FriendAuth Auth;
		public List<uint> Friends = new List<uint>();

		/// <summary>
		/// The twelve ContactInfo fields: Uin, Nick, Country, Province, Zipcode, Address,
		/// Telephone, Age, Gender, Name, Email, Face.
		/// </summary>
		public string[] Info = new string[InfoFields];

		public Status Status = Status.Offline;

		/// <summary>
		/// The connection logged in as this account, null while offline.
		/// </summary>
		public Connection Session;

		/// <summary>
		/// Friend uin to the index of the group it is filed under.
		/// </summary>
		public Dictionary<uint, byte> Groups = new Dictionary<uint, byte>();

		public List<string> GroupNames = new List<string>();

		/// <summary>
		/// Friend uin to its remark, kept as the seven lstr fields the client uploaded.
		/// </summary>
		public SortedDictionary<uint, byte[]> Remarks = new SortedDictionary<uint, byte[]>();

		public Account(uint uin, string password, string nick, FriendAuth auth)
		{
			this.Uin = uin;
			this.Password = password;
			this.Auth = auth;
			for (int i = 0; i < InfoFields; i++)
				this.Info[i] = "";
			this.Info[0] = uin.ToString();
			this.Info[1] = nick;
		}

		public string Nick => this.Info[1];

		public bool Online => this.Session != null;

		/// <summary>
		/// Online and not hidden: what others may see.
		/// </summary>
		public bool Visible => this.Online && this.Status != Status.Hidden;

		/// <summary>
		/// A numeric info field (Age 7, Gender 8, Face 11), or the default when it holds no
		/// number.
		/// </summary>
		public uint Number(int field, uint defaultValue)
		{
			return Util.GetUInt(this.Info[field], defaultValue);
		}
	}
}
