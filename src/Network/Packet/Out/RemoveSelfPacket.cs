namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
    using Jallevex.QQ.QQCore.Bean;

    /// <summary>
    /// Remove Self Packet
    /// </summary>
    public sealed class RemoveSelfPacket : BasicOutPacket
    {
        private uint removeFrom;

        public override string PacketName => "Remove Self Packet";

        public uint RemoveFrom
        {
            get => this.removeFrom;
            set => this.removeFrom = value;
        }

        /// <summary>
        /// Command RemoveSelf with an ack requested. The body is only RemoveFrom, so set it before
        /// sending.
        /// </summary>
        public RemoveSelfPacket(QQUser user) : base(Command.RemoveSelf, true, user)
        {
        }

        public RemoveSelfPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
        {
        }

        protected internal override void PutBody(ByteBuffer buf)
        {
            buf.PutUInt(this.removeFrom);
        }
    }
}
