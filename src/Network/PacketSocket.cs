/*
 * Connects a user's packet layer to a ByteBufferSocket, created either direct or through an HTTP
 * or SOCKS5 proxy. Outgoing packets are filled into a buffer and sent. Incoming buffers are parsed
 * into packets and raised through PacketReceiving, with parse failures raised through
 * PacketParserFailing. Reconnect marks the current socket for disposal and builds a fresh one with
 * the same proxy settings.
 */
namespace Jallevex.QQ.QQCore.Network
{
    using System;
    using System.Net;
    using Jallevex.QQ.QQCore.Bean;
    using Jallevex.QQ.QQCore.Network.Packet;

    public class PacketSocket
    {
        /// <summary>
        /// Replaced on every CreateSocket call. Members read it at call time, so they act on the
        /// newest socket.
        /// </summary>
        private volatile ByteBufferSocket socket;
        private readonly QQUser user;
        private readonly Proxy proxy;

        
        public event PacketReceived PacketReceiving;

        public event PacketParserFailed PacketParserFailing;

        public event SocketConnected SocketConnecting;

        public event Jallevex.QQ.QQCore.Network.SocketError SocketError
        {
            // Subscriptions go to the socket that is current at that moment and are not moved to
            // the socket created by a later Reconnect.
            add => this.socket.SocketError += value;
            remove => this.socket.SocketError -= value;
        }

        public bool Connected => this.socket.Connected;

        //
        // 建立常规的Socket
        //
        public PacketSocket(QQUser user)
        {
            this.user = user;
            this.proxy = new Proxy(ProxyType.None);

            CreateSocket();
        }

        // 
        // 建立一个代理Socket
        //
        public PacketSocket(QQUser user, ProxyType type, IPEndPoint endPoint, string username, string password)
        {
            Proxy proxy;
            // Credentials are used only when both username and password are non-null; otherwise
            // the proxy is unauthenticated.
            if ((username == null) || (password == null))
            {
                proxy = new Proxy(type, endPoint);
            }
            else
            {
                proxy = new Proxy(type, endPoint, true, username, password);
            }

            this.user = user;
            this.proxy = proxy;

            CreateSocket();
        }

        private void CreateSocket()
        {
            //
            // 根据代理类型创建相应的Socket
            //
            switch (this.proxy.Type)
            {
                case ProxyType.None:
                    this.socket = ByteBufferSocket.Create(this.user.Udp);
                    break;
                case ProxyType.Http:
                    this.socket = this.proxy.Auth ? ByteBufferSocket.CreateHttpProxied(this.proxy.EndPoint, this.proxy.Username, this.proxy.Password) : ByteBufferSocket.CreateHttpProxied(this.proxy.EndPoint);
                    break;
                case ProxyType.Socks5Udp:
                    // The boolean selects UDP (true) or TCP (false) through the SOCKS5 proxy.
                    this.socket = this.proxy.Auth ? ByteBufferSocket.CreateSocks5Proxid(this.proxy.EndPoint, true, this.proxy.Username, this.proxy.Password) : ByteBufferSocket.CreateSocks5Proxid(this.proxy.EndPoint, true);
                    break;
                case ProxyType.Socks5Tcp:
                    this.socket = this.proxy.Auth ? ByteBufferSocket.CreateSocks5Proxid(this.proxy.EndPoint, false, this.proxy.Username, this.proxy.Password) : ByteBufferSocket.CreateSocks5Proxid(this.proxy.EndPoint, false);
                    break;
            }

            this.socket.DateReceiving += socket_DateReceiving;
            this.socket.SocketConnecting += socket_SocketConnecting;
            this.socket.Start();
        }

        public void Connect(string host, int port)
        {
            this.socket.Connect(host, port);
        }

        //
        // 切换到新的服务器，关掉当前旧的Socket，创建一个新的Socket
        //
        public void Reconnect(byte[] ip, int port)
        {
            this.socket.ToDispose = true;
            CreateSocket();
            // ip must hold at least four bytes, written as dotted decimal; for example {10, 0, 0,
            // 1} becomes 10.0.0.1.
            Connect(string.Format("{0}.{1}.{2}.{3}", ip[0], ip[1], ip[2], ip[3]), port);
        }

        public void Send(Packet.OutPacket packet)
        {
            ByteBuffer buf = ByteBuffer.Allocate();
            packet.Fill(buf);
            // Flip makes the bytes Fill just wrote readable from the start for Send.
            buf.Flip();
            this.socket.Send(buf);
        }

        public void Stop()
        {
            // Only flags the socket. The field still points at it, so Connected keeps reading that
            // socket.
            this.socket.ToDispose = true;
        }

        #region ByteBufferSocket Event Process
        //
        // 数据到达，进行数据包解析处理
        //
        private void socket_DateReceiving(object sender, ByteBuffer buf)
        {
            // Without a PacketReceiving subscriber, the data is not parsed at all.
            if (this.PacketReceiving != null)
            {
                try
                {
                    // Over TCP one read may hold several packets, each read in turn.
                    while (buf.HasRemaining && Parsers.Accept(buf, this.user.Udp))
                    {
                        // Parsers.Accept is checked before each parse. A PacketParseException ends
                        // the loop, so the rest of this buffer is dropped, while packets already
                        // raised stay delivered.
                        InPacket p = Parsers.ParserIncoming(buf, this.user.Udp, this.user);

                        // Checked again because a handler may unsubscribe during the loop.
                        if (this.PacketReceiving != null)
                        {
                            this.PacketReceiving(this, p);
                        }
                    }
                }
                catch (PacketParseException ppe)
                {
                    if (this.PacketParserFailing != null)
                    {
                        this.PacketParserFailing(this, ppe);
                    }
                }
            }
        }

        //
        // Socket建立
        //
        private void socket_SocketConnecting(object sender, string host, int port)
        {
            if (this.SocketConnecting != null)
            {
                // Passes on the ByteBufferSocket as sender, not this object.
                this.SocketConnecting(sender, host, port);
            }
        }
        #endregion
    }
}
