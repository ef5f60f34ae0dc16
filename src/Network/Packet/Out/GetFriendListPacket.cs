/*
 * Builds one page request of the friend list; the StartPosition to send is the Position from the
 * previous GetFriendListReplyPacket, until that reply reports End.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Get Friend List, one page. Body: StartPosition ushort.
	/// </summary>
	public sealed class GetFriendListPacket : BasicOutPacket
	{
		private FriendListPosition startPosition;

		public override string PacketName
		{
			get { return "Get Friend List Packet"; }
		}

		public FriendListPosition StartPosition
		{
			get { return this.startPosition; }
			set { this.startPosition = value; }
		}

		public GetFriendListPacket(QQUser user) : base(Command.GetFriendList, true, user)
		{
		}

		public GetFriendListPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			// Written as two bytes, matching the ushort position that the reply carries; an unset
			// position writes 0.
			buf.PutUShort((ushort)this.startPosition);
		}
	}
}
