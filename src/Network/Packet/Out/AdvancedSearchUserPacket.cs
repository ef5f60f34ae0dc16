/*
 * Builds one page of an advanced user search: the caller sets Page and OnlineOnly, and PutBody
 * writes them as a two-byte page number and a flag byte.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Advanced Search User, one page. Body: Page ushort, OnlineOnly byte (1 = online users only).
	/// </summary>
	public sealed class AdvancedSearchUserPacket : BasicOutPacket
	{
		private ushort page;
		private bool onlineOnly;

		public override string PacketName
		{
			get { return "Advanced Search User Packet"; }
		}

		public ushort Page
		{
			get { return this.page; }
			set { this.page = value; }
		}

		public bool OnlineOnly
		{
			get { return this.onlineOnly; }
			set { this.onlineOnly = value; }
		}

		public AdvancedSearchUserPacket(QQUser user) : base(Command.AdvancedSearch, true, user)
		{
		}

		public AdvancedSearchUserPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.PutUShort(this.page);
			// The bool becomes 1 or 0, so page 3 with OnlineOnly set writes the ushort 3 and then
			// the byte 1.
			buf.Put((byte)(this.onlineOnly ? 1 : 0));
		}
	}
}
