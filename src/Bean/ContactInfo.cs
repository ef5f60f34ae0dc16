namespace Jallevex.QQ.QQCore.Bean
{
	using System;

	/// <summary>
	/// A user's details: twelve text fields separated by 0x1E, running to the end of the body, in the
	/// order uin, nick, country, province, zipcode, address, telephone, age, gender, name, email, face.
	/// A missing trailing field stays "".
	/// </summary>
	public class ContactInfo
	{
		private readonly string[] infos = { "", "", "", "", "", "", "", "", "", "", "", "" };

		public string[] Infos => this.infos;

		public uint Uin
		{
			get => Util.GetUInt(this.infos[0], 0);
			set => this.infos[0] = Convert.ToString(value);
		}

		public string Nick
		{
			get => this.infos[1];
			set => this.infos[1] = value;
		}

		public string Country
		{
			get => this.infos[2];
			set => this.infos[2] = value;
		}

		public string Province
		{
			get => this.infos[3];
			set => this.infos[3] = value;
		}

		public string Zipcode
		{
			get => this.infos[4];
			set => this.infos[4] = value;
		}

		public string Address
		{
			get => this.infos[5];
			set => this.infos[5] = value;
		}

		public string Telephone
		{
			get => this.infos[6];
			set => this.infos[6] = value;
		}

		public string Age
		{
			get => this.infos[7];
			set => this.infos[7] = value;
		}

		public string Gender
		{
			get => this.infos[8];
			set => this.infos[8] = value;
		}

		public string Name
		{
			get => this.infos[9];
			set => this.infos[9] = value;
		}

		public string Email
		{
			get => this.infos[10];
			set => this.infos[10] = value;
		}

		public string Face
		{
			get => this.infos[11];
			set => this.infos[11] = value;
		}

		public void ReadBean(ByteBuffer buf)
		{
			for (int i = 0; i < this.infos.Length && buf.HasRemaining; i++)
			{
				this.infos[i] = Util.GetString(buf, (byte) 0x1E);
			}
		}
	}
}
