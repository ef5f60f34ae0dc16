/*
 * Builds the request that sends the user's edited contact details. A caller sets ContactInfo, then
 * PutBody joins its Infos strings with the 0x1E separator and writes the joined text.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Modify Info. Body: the twelve ContactInfo fields as text, joined by 0x1E.
	/// </summary>
	public sealed class ModifyInfoPacket : BasicOutPacket
	{
		private ContactInfo contactInfo;

		public override string PacketName
		{
			get { return "Modify Info Packet"; }
		}

		public ContactInfo ContactInfo
		{
			get { return this.contactInfo; }
			set { this.contactInfo = value; }
		}

		/// <summary>
		/// true asks the server to answer; the base constructor also takes the next shared sequence
		/// number.
		/// </summary>
		public ModifyInfoPacket(QQUser user) : base(Command.ModifyInfo, true, user)
		{
		}

		public ModifyInfoPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			// ContactInfo has no default, so it must be set before the body is built.
			buf.Put(Util.GetBytes(string.Join("\x1E", this.contactInfo.Infos)));
		}
	}
}
