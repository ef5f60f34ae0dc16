/*
 * Builds the request that sets the user's status; PutBody writes Status as one byte.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Change Status. Body: Status byte.
	/// </summary>
	public sealed class ChangeStatusPacket : BasicOutPacket
	{
		private Status status;

		public override string PacketName
		{
			get { return "Change Status Packet"; }
		}

		public Status Status
		{
			get { return this.status; }
			set { this.status = value; }
		}

		public ChangeStatusPacket(QQUser user) : base(Command.ChangeStatus, true, user)
		{
			// Online is the default, so a packet sent without setting Status asks for the Online
			// status.
			this.status = Status.Online;
		}

		public ChangeStatusPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.Put((byte)this.status);
		}
	}
}
