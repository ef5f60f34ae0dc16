/*
 * Outgoing 0x05 packet with an empty body.
 */
namespace Jallevex.QQ.QQCore.Network.Packet._05
{
    using Jallevex.QQ.QQCore.Bean;

    /// <summary>
    /// (0x05)
    /// </summary>
    public sealed class Unknown05OutPacket : _05OutPacket
    {
        protected internal override int CryptographStart => -1;

        /// <summary>
        /// The command and ack arguments are ignored; the base always gets Command.Unknown with
        /// false.
        /// </summary>
        public Unknown05OutPacket(char command, bool ack, QQUser user) : base(Command.Unknown, false, user)
        {
        }

        public Unknown05OutPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
        {
        }

        protected internal override void PutBody(ByteBuffer buf)
        {
        }
    }
}
