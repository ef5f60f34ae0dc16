/*
 * Reads the server's answer to an add-friend authorisation. The base constructor decrypts the body
 * and calls ParseBody, which keeps the single reply code.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	/// <summary>
	/// Body: reply code byte.
	/// </summary>
	public sealed class AddFriendAuthReplyPacket : BasicInPacket
	{
		private AddFriendAuthReply replyCode;

		public override string PacketName => "Add Friend Auth Reply Packet";

		public AddFriendAuthReply ReplyCode => this.replyCode;

		public AddFriendAuthReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			// An empty body makes Get throw, because ByteBuffer checks every read against Limit.
			this.replyCode = (AddFriendAuthReply) buf.Get();
		}
	}
}
