namespace Jallevex.QQ.QQCore.Network.Packet
{
	using System.Threading;
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// A packet sent to the server. Each new one takes the next sequence. Read back from bytes, it
	/// keeps its decrypted body in Body.
	/// </summary>
	public abstract class OutPacket : Packet
	{
		private static int lastSequence;

		/// <summary>
		/// True when the server answers this packet.
		/// </summary>
		protected bool ack;
		protected internal int sendCount = 1;
		protected byte[] body;

		public byte[] Body
		{
			get { return this.body; }
		}

		protected OutPacket(Command command, bool ack, QQUser user) : base(command, user)
		{
			this.ack = ack;
			this.sequence = (ushort)Interlocked.Increment(ref lastSequence);
		}

		protected OutPacket(QQUser user) : base(user)
		{
		}

		/// <summary>
		/// Writes the whole packet, header, encrypted body and tail, at buf's offset.
		/// </summary>
		public abstract void Fill(ByteBuffer buf);

		protected internal abstract void PutBody(ByteBuffer buf);

		/// <summary>
		/// The plain body as PutBody writes it.
		/// </summary>
		protected byte[] GetBody()
		{
			ByteBuffer buf = ByteBuffer.Allocate();
			this.PutBody(buf);
			buf.Flip();
			byte[] data = new byte[buf.Size];
			buf.Get(data);
			return data;
		}
	}
}
