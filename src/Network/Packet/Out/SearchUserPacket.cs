/*
 * Builds a user search request. The caller sets SearchType, Page and Nick, and PutBody writes them
 * in that order: the type as one byte, the page as an unsigned short, then the nick's bytes.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Search User. Body: SearchType byte, Page ushort, Nick text to end (the nick searched for
	/// Custom, empty for All).
	/// </summary>
	public sealed class SearchUserPacket : BasicOutPacket
	{
		private SearchTypes searchType;
		private ushort page;
		private string nick;

		public override string PacketName
		{
			get { return "Search User Packet"; }
		}

		public SearchTypes SearchType
		{
			get { return this.searchType; }
			set { this.searchType = value; }
		}

		public ushort Page
		{
			get { return this.page; }
			set { this.page = value; }
		}

		public string Nick
		{
			get { return this.nick; }
			set { this.nick = value; }
		}

		public SearchUserPacket(QQUser user) : base(Command.SearchUser, true, user)
		{
			// These defaults make an untouched packet a search of all users with no nick; Page
			// starts at zero as a field default.
			this.searchType = SearchTypes.All;
			this.nick = string.Empty;
		}

		public SearchUserPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.Put((byte)this.searchType);
			buf.PutUShort(this.page);
			// No length prefix or terminator is written, since the nick is the last field and ends
			// where the body ends.
			buf.Put(Util.GetBytes(this.nick));
		}
	}
}
