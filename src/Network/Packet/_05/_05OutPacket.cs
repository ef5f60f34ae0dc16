namespace Jallevex.QQ.QQCore.Network.Packet._05
{
	using System;
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// 0x05 family, both ways: 0x05, version, length of the whole packet ushort, command,
	/// sequence, uin, body, 0x05. The body is encrypted with the file agent key from
	/// CryptographStart on, and left plain when that is -1.
	/// </summary>
	public abstract class _05OutPacket : OutPacket
	{
		protected internal abstract int CryptographStart
		{
			get;
		}

		protected _05OutPacket(Command command, bool ack, QQUser user) : base(command, ack, user)
		{
			this.version = ClientVersion.TM3_0_Build_1209;
		}

		/// <summary>
		/// Reads a packet the client sent, as the file agent sees it.
		/// </summary>
		protected _05OutPacket(ByteBuffer buf, int length, QQUser user) : base(user)
		{
			byte[] data = this.ReadFrame(buf, length, false, true);
			this.body = this.Decrypted(Crypt(data, this.CryptographStart, user.FileAgentKey, false));
		}

		public override void Fill(ByteBuffer buf)
		{
			int start = buf.Offset;
			buf.Put((byte)PacketHeader.Unknown05);
			buf.PutUShort((ushort)this.version);
			buf.PutUShort(0);
			buf.PutUShort((ushort)this.command);
			buf.PutUShort(this.sequence);
			buf.PutUInt(this.user.Uin);
			buf.Put(Crypt(this.GetBody(), this.CryptographStart, this.user.FileAgentKey, true));
			buf.Put((byte)PacketTail.Unknown05);
			buf.PutUShort(start + 3, (ushort)(buf.Offset - start));
		}

		/// <summary>
		/// Encrypts or decrypts data from start on, keeping the bytes before it; null when that
		/// part does not decrypt.
		/// </summary>
		internal static byte[] Crypt(byte[] data, int start, byte[] key, bool encrypt)
		{
			if (start == -1)
				return data;
			byte[] part = new byte[data.Length - start];
			Array.Copy(data, start, part, 0, part.Length);
			part = encrypt ? Crypter.Encrypt(part, key) : Crypter.Decrypt(part, key);
			if (part == null)
				return null;
			byte[] result = new byte[start + part.Length];
			Array.Copy(data, result, start);
			Array.Copy(part, 0, result, start, part.Length);
			return result;
		}
	}
}
