/*
 * Reads a user's details from the reply by handing the whole body to ContactInfo.ReadBean and
 * exposing the filled object through ContactInfo.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Body: the user's contact info, running to the end.
	/// </summary>
	public sealed class GetUserInfoReplyPacket : BasicInPacket
	{
		private ContactInfo contactInfo;

		public override string PacketName => "Get User Info Reply Packet";

		public ContactInfo ContactInfo => this.contactInfo;

		public GetUserInfoReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.contactInfo = new ContactInfo();
			this.contactInfo.ReadBean(buf);
		}
	}
}
