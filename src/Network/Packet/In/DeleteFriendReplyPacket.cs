/*
 * Holds the reply to a friend deletion, whose body is read as a single byte and exposed as
 * ReplyCode.
 */
using Jallevex.QQ.QQCore.Bean;

namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	public sealed class DeleteFriendReplyPacket : BasicInPacket
	{		
		private DeleteFriendReply replyCode;
	
		public override string PacketName
		{
			get { return "Delete Friend Reply Packet"; }
		}

		public DeleteFriendReply ReplyCode
		{
			get { return replyCode; }
		}	

		public DeleteFriendReplyPacket(ByteBuffer buf, int length, QQUser user):base(buf, length, user)
		{
		}
		
		protected internal override void ParseBody(ByteBuffer buf)
		{
			// Only the first body byte is read, and the cast keeps any value, even one the enum
			// does not name.
			replyCode = (DeleteFriendReply)buf.Get();
		}
	}
}
