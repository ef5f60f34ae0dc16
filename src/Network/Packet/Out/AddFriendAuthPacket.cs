/*
 * Builds a friend-authorization packet. PutBody writes the target uin, the action as one byte,
 * then the message text with no length prefix, so the text has to come last for the reader to find
 * its end.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Add Friend Auth. Body: To uint, Action byte, Message text to end.
	/// </summary>
	public sealed class AddFriendAuthPacket : BasicOutPacket
	{
		private uint to;
		private FriendAuthRequest action;
		private string message;

		public override string PacketName
		{
			get { return "Add Friend Auth Packet"; }
		}

		public uint To
		{
			get { return this.to; }
			set { this.to = value; }
		}

		public FriendAuthRequest Action
		{
			get { return this.action; }
			set { this.action = value; }
		}

		public string Message
		{
			get { return this.message; }
			set { this.message = value; }
		}

		public AddFriendAuthPacket(QQUser user) : base(Command.AddFriendAuth, true, user)
		{
			// With these defaults, a packet sent without setting Action or Message is a Request
			// that carries no text bytes.
			this.action = FriendAuthRequest.Request;
			this.message = string.Empty;
		}

		public AddFriendAuthPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.PutUInt(this.to);
			buf.Put((byte)this.action);
			buf.Put(Util.GetBytes(this.message));
		}
	}
}
