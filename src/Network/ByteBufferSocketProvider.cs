using System;
using System.Net.Sockets;

namespace Jallevex.QQ.QQCore.Network
{
    /// <summary>
    /// Raised with the raw bytes received, before any packet parsing takes place.
    /// </summary>
    public delegate void DateReceived(object sender, ByteBuffer buf);
    public delegate void SocketConnected(object sender, string host, int port);
    public delegate void SocketError(object sender, Exception ex);
    /// <summary>
    /// Raised after a full packet has been parsed out of the received bytes.
    /// </summary>
    public delegate void PacketReceived(object sender, Jallevex.QQ.QQCore.Network.Packet.InPacket packet);
    public delegate void PacketParserFailed(object sender, Jallevex.QQ.QQCore.Network.Packet.PacketParseException e);

	/// <summary>
	/// 基于ByteBuffer的socket接口
	/// </summary>
	public interface ByteBufferSocketProvider
    {
        /// <summary>
        /// 判断当前是否成功连接
        /// </summary>
        bool Connected
        {
            get;
        }
        /// <summary>
        /// 是否采用Udp连接
        /// </summary>
        bool Udp
        {
            // Should be set before Connect, because the transport type decides how the connection
            // is opened.
            set;
            get;
        }
        /// <summary>
        /// 发生错误时唤起的事件
        /// </summary>
        event SocketError SocketError;

        /// <summary>
        /// 数据接收时唤起的事件
        /// </summary>
        event DateReceived DateReceiving;
        /// <summary>
        /// 成功连接时唤起的事件
        /// </summary>
        event SocketConnected SocketConnecting;

        /// <summary>
        /// 是否有进行定时任务的需要
        /// </summary>
        /// <value><c>true</c> if [need maintain]; otherwise, <c>false</c>.</value>
        bool NeedMaintain
        {
            // When true, the owner has to call Maintain on a timer, for example to resend lost UDP
            // packets.
            get;
        }
        /// <summary>
        /// Dispose this instance.
        /// </summary>
        void Dispose();
        /// <summary>
        /// 进行定时任务
        /// </summary>
        /// <param name="interval">The interval.</param>
        void Maintain(int interval);
        /// <summary>
        /// 连接到远方的主机的某一端口
        /// </summary>
        /// <param name="host">主机地址</param>
        /// <param name="port">端口</param>
        void Connect(string host, int port);
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="buf">数据缓冲</param>
        void Send(ByteBuffer buf);
    }
}
