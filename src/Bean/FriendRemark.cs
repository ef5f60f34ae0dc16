/*
 * Holds a friend's seven remark text fields and fills them from a buffer of length-prefixed
 * strings read in a fixed order.
 */
using System.Text;
namespace Jallevex.QQ.QQCore.Bean
{
	public struct FriendRemark
	{
		private string name;
		private string mobile;
		private string telephone;
		private string address;
		private string email;
		private string zipcode;
		private string note;
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}
		public string Mobile
		{
			get
			{
				return this.mobile;
			}
			set
			{
				this.mobile = value;
			}
		}
		public string Telephone
		{
			get
			{
				return this.telephone;
			}
			set
			{
				this.telephone = value;
			}
		}
		public string Address
		{
			get
			{
				return this.address;
			}
			set
			{
				this.address = value;
			}
		}
		public string Email
		{
			get
			{
				return this.email;
			}
			set
			{
				this.email = value;
			}
		}
		public string Zipcode
		{
			get
			{
				return this.zipcode;
			}
			set
			{
				this.zipcode = value;
			}
		}
		public string Note
		{
			get
			{
				return this.note;
			}
			set
			{
				this.note = value;
			}
		}
		/// <summary>
		/// Reads seven entries, each a one-byte length and then that many bytes of text; the loop
		/// index picks the field, from name (0) through note (6).
		/// </summary>
		public void ReadBean(ByteBuffer buf)
		{
			for (int i = 0; i < 7; i++)
			{
				// Each length fits in one byte, 0 to 255. A zero length skips the entry, so that
				// field keeps whatever value it already had instead of being cleared.
				int length = buf.Get() & 255;
				if (length > 0)
				{
					string text = Util.GetString(buf, length);
					switch (i)
					{
					case 0:
						this.name = text;
						break;
					case 1:
						this.mobile = text;
						break;
					case 2:
						this.telephone = text;
						break;
					case 3:
						this.address = text;
						break;
					case 4:
						this.email = text;
						break;
					case 5:
						this.zipcode = text;
						break;
					case 6:
						this.note = text;
						break;
					}
				}
			}
		}
	}
}
