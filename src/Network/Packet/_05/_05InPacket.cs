namespace Jallevex.QQ.QQCore.Network.Packet._05
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// A 0x05 packet from the file agent, laid out as _05OutPacket says.
	/// </summary>
	public abstract class _05InPacket : InPacket
	{
		protected internal abstract int CryptographStart
		{
			get;
		}

		protected _05InPacket(ByteBuffer buf, int length, QQUser user) : base(user)
		{
			byte[] data = this.ReadFrame(buf, length, false, true);
			this.ParseBody(ByteBuffer.Wrap(this.Decrypted(_05OutPacket.Crypt(data, this.CryptographStart, user.FileAgentKey, false))));
		}

		/// <summary>
		/// The packet fills the rest of buf.
		/// </summary>
		protected _05InPacket(ByteBuffer buf, QQUser user) : this(buf, buf.Size, user)
		{
		}
	}
}
