/*
 * Builds the delete-friend request, whose body is only the target uin written by PutBody as a
 * four-byte uint; To is 0 until it is set.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Delete Friend. Body: To uint.
	/// </summary>
	public sealed class DeleteFriendPacket : BasicOutPacket
	{
		private uint to;

		public override string PacketName
		{
			get { return "Delete Friend Packet"; }
		}

		public uint To
		{
			get { return this.to; }
			set { this.to = value; }
		}

		public DeleteFriendPacket(QQUser user) : base(Command.DeleteFriend, true, user)
		{
		}

		public DeleteFriendPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.PutUInt(this.to);
		}
	}
}
