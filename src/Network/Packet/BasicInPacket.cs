namespace Jallevex.QQ.QQCore.Network.Packet
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Basic family, server to client: [length ushort, over TCP only] 0x02, version, command,
	/// sequence, body, 0x03. The body is encrypted with the session key unless a packet says
	/// otherwise.
	/// </summary>
	public abstract class BasicInPacket : InPacket
	{
		protected BasicInPacket(ByteBuffer buf, int length, QQUser user) : base(user)
		{
			this.ParseBody(ByteBuffer.Wrap(this.Decrypted(this.DecryptBody(this.ReadFrame(buf, length, true, false)))));
		}

		/// <summary>
		/// A packet made here rather than read from the wire.
		/// </summary>
		protected BasicInPacket(Command command, QQUser user) : base(command, user)
		{
		}

		protected virtual byte[] DecryptBody(byte[] body)
		{
			return Crypter.Decrypt(body, this.user.SessionKey);
		}
	}
}
