namespace Jallevex.QQ.QQCore.Network.Packet
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Basic family, client to server: [length ushort, over TCP only] 0x02, version, command,
	/// sequence, uin, body, 0x03. The body is encrypted with the session key unless a packet says
	/// otherwise.
	/// </summary>
	public abstract class BasicOutPacket : OutPacket
	{
		protected BasicOutPacket(Command command, bool ack, QQUser user) : base(command, ack, user)
		{
			this.version = ClientVersion.TM3_0_Build_1209;
		}

		/// <summary>
		/// Reads a packet the client sent, as the server sees it.
		/// </summary>
		protected BasicOutPacket(ByteBuffer buf, int length, QQUser user) : base(user)
		{
			this.body = this.Decrypted(this.DecryptBody(this.ReadFrame(buf, length, true, true)));
		}

		protected virtual byte[] EncryptBody(byte[] body)
		{
			return Crypter.Encrypt(body, this.user.SessionKey);
		}

		protected virtual byte[] DecryptBody(byte[] body)
		{
			return Crypter.Decrypt(body, this.user.SessionKey);
		}

		public override void Fill(ByteBuffer buf)
		{
			int start = buf.Offset;
			if (!this.user.Udp)
				buf.PutUShort(0);
			buf.Put((byte)PacketHeader.Basic);
			buf.PutUShort((ushort)this.version);
			buf.PutUShort((ushort)this.command);
			buf.PutUShort(this.sequence);
			buf.PutUInt(this.user.Uin);
			buf.Put(this.EncryptBody(this.GetBody()));
			buf.Put((byte)PacketTail.Basic);
			if (!this.user.Udp)
				buf.PutUShort(start, (ushort)(buf.Offset - start));
		}
	}
}
