/*
 * Declares a packet parser contract over a ByteBuffer: measure and accept a packet, parse it as
 * incoming or outgoing for a user, hash it, and flag duplicates. Every call takes a udp flag.
 */
using Jallevex.QQ.QQCore.Network.Events;
using Jallevex.QQ.QQCore.Bean;

namespace Jallevex.QQ.QQCore.Network.Packet
{
	/// <summary>
	/// 数据包解析
	/// </summary>
	public interface IParser
	{
        int GetLength(ByteBuffer buf, bool udp);
        bool Accept(ByteBuffer buf, bool udp);
        InPacket ParseIncoming(ByteBuffer buf, int length, bool udp, QQUser user);
        OutPacket ParseOutcoming(ByteBuffer buf, int length, bool udp, QQUser user);
        int GetHash(ByteBuffer buf, bool udp);
        bool IsIncoming(ByteBuffer buf, bool udp);
        bool IsDuplicated(ByteBuffer buf, bool udp);
	}
}
