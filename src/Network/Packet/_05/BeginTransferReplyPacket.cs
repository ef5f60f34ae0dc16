/*
 * Reads the file agent's reply that begins a transfer: the base constructor reads the 0x05 frame
 * and calls ParseBody, which takes a session id.
 */
namespace Jallevex.QQ.QQCore.Network.Packet._05
{
	/// <summary>
	/// Plain body: session id uint.
	/// </summary>
	public sealed class BeginTransferReplyPacket : _05InPacket
	{
		private uint sessionId;

		public override string PacketName => "Begin Transfer Reply Packet";

		/// <summary>
		/// -1 leaves the body plain: Crypt returns it unchanged.
		/// </summary>
		protected internal override int CryptographStart => -1;

		public uint SessionId => this.sessionId;

		public BeginTransferReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.sessionId = buf.GetUInt();
		}
	}
}
