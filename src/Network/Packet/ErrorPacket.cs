/*
 * Inbound packet that stands for a failure rather than server data: it holds an error code, uses
 * Command.Unknown and reads no body.
 */
namespace Jallevex.QQ.QQCore.Network.Packet
{
    using Jallevex.QQ.QQCore.Bean;

    /// <summary>
    /// Error Packet, 在发生解析错误/异常或者远端关闭连接时将创建一个错误包
    /// </summary>
    public sealed class ErrorPacket : BasicInPacket
    {
        public const int ERROR_REMOTE_CLOSED = 0;
        public int errorCode;
        public string portName;

        /// <summary>
        /// portName is not assigned by this constructor.
        /// </summary>
        public ErrorPacket(int errorCode, QQUser user) : base(Command.Unknown, user)
        {
            this.errorCode = errorCode;
        }

        protected internal override void ParseBody(ByteBuffer buf)
        {
        }

        internal void parseBody(ByteBuffer buf)
        {
        }
    }
}
