namespace Jallevex.QQ.QQCore.Network.Packet
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// A packet received from the server; the constructor that reads it calls ParseBody with the
	/// decrypted body alone.
	/// </summary>
	public abstract class InPacket : Packet
	{
		protected InPacket(Command command, QQUser user) : base(command, user)
		{
		}

		protected InPacket(QQUser user) : base(user)
		{
		}

		protected internal abstract void ParseBody(ByteBuffer buf);
	}
}
