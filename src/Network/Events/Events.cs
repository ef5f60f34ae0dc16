/*
 * Declares the delegate and listener shapes through which network code reports QQ events, arriving
 * incoming packets and completed outgoing packets.
 */
using System;
using Jallevex.QQ.QQCore.Network.Packet;

namespace Jallevex.QQ.QQCore.Network.Events
{
	public delegate void QQEventHandler(object obj, QQEvent e);

	/// <summary>
	/// 数据包到达的回调函数
	/// </summary>
	public delegate void PacketArrivedHandler(Object obj, InPacket packet);
	/// <summary>
	/// 数据包发送完成的响应
	/// </summary>
	public delegate void PacketCallback(OutPacket packet);

	/// <summary>
	/// IQQListener
	/// </summary>
	public interface IQQListener
	{
		void qqEvent(QQEvent e);
    }
}
