namespace Jallevex.QQ.QQCore.Network.Packet
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// What every packet has: the user it belongs to and the header fields version, command and
	/// sequence.
	/// </summary>
	public abstract class Packet
	{
		protected internal QQUser user;
		protected ClientVersion version;
		protected Command command;
		protected ushort sequence;

		public virtual string PacketName
		{
			get { return this.GetType().Name; }
		}

		public ClientVersion Version
		{
			get { return this.version; }
		}

		public Command Command
		{
			get { return this.command; }
		}

		/// <summary>
		/// A reply carries the sequence of the packet it answers.
		/// </summary>
		public ushort Sequence
		{
			get { return this.sequence; }
			set { this.sequence = value; }
		}

		protected Packet(Command command, QQUser user)
		{
			this.command = command;
			this.user = user;
		}

		protected Packet(QQUser user)
		{
			this.user = user;
		}

		/// <summary>
		/// Reads the header at buf's offset into version, command and sequence, and returns the
		/// body between it and the tail as it came. The basic family has a length prefix over TCP
		/// only, the 0x05 family a length field after the version; only a client's packet carries
		/// its uin.
		/// </summary>
		protected byte[] ReadFrame(ByteBuffer buf, int length, bool basic, bool uin)
		{
			int end = buf.Offset + length - 1;
			buf.Offset += basic && !this.user.Udp ? 3 : 1;
			this.version = (ClientVersion)buf.GetUShort();
			if (!basic)
				buf.GetUShort();
			this.command = (Command)buf.GetUShort();
			this.sequence = buf.GetUShort();
			if (uin)
				buf.GetUInt();
			byte[] data = new byte[end - buf.Offset];
			buf.Get(data);
			return data;
		}

		/// <summary>
		/// A body that did not decrypt, null, fails the packet.
		/// </summary>
		protected byte[] Decrypted(byte[] body)
		{
			if (body == null)
				throw new PacketParseException(this.PacketName + ": body does not decrypt.");
			return body;
		}
	}
}
