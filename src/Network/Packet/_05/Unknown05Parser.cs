namespace Jallevex.QQ.QQCore.Network.Packet._05
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Parses the 0x05 family, the file agent's packets. The packet's own length field sits at
	/// offset+3, the command at offset+5 and the sequence at offset+7, over UDP and TCP alike.
	/// </summary>
	public sealed class Unknown05Parser : IParser
	{
		public int GetLength(ByteBuffer buf, bool udp)
		{
			return buf.GetUShort(buf.Offset + 3);
		}

		/// <summary>
		/// Head and tail 0x05, and over TCP the whole packet already received.
		/// </summary>
		public bool Accept(ByteBuffer buf, bool udp)
		{
			if (buf.Size < 13 || buf.GetPacketHeader(buf.Offset) != PacketHeader.Unknown05)
				return false;
			if (!udp && this.GetLength(buf, udp) > buf.Size)
				return false;
			return buf.Get(buf.Limit - 1) == (byte)PacketTail.Unknown05;
		}

		public InPacket ParseIncoming(ByteBuffer buf, int length, bool udp, QQUser user)
		{
			switch ((Unknown05Command)buf.GetUShort(buf.Offset + 5))
			{
				case Unknown05Command.RequestAgent:		return new RequestAgentReplyPacket(buf, length, user);
				case Unknown05Command.RequestFace:		return new RequestFaceReplyPacket(buf, length, user);
				case Unknown05Command.Transfer:			return new TransferReplyPacket(buf, length, user);
				case Unknown05Command.BeginTransfer:	return new BeginTransferReplyPacket(buf, length, user);
				default:								return new Unknown05InPacket(buf, length, user);
			}
		}

		public OutPacket ParseOutcoming(ByteBuffer buf, int length, bool udp, QQUser user)
		{
			switch ((Unknown05Command)buf.GetUShort(buf.Offset + 5))
			{
				case Unknown05Command.RequestAgent:		return new RequestAgentPacket(buf, length, user);
				case Unknown05Command.Transfer:			return new TransferPacket(buf, length, user);
				default:								return new Unknown05OutPacket(buf, length, user);
			}
		}

		public int GetHash(ByteBuffer buf, bool udp)
		{
			return buf.GetUShort(buf.Offset + 5) | (buf.GetUShort(buf.Offset + 7) << 16);
		}

		/// <summary>
		/// As with the basic family, only this client's own version marks a packet as outgoing.
		/// </summary>
		public bool IsIncoming(ByteBuffer buf, bool udp)
		{
			return (ClientVersion)buf.GetUShort(buf.Offset + 1) != ClientVersion.TM3_0_Build_1209;
		}

		public bool IsDuplicated(ByteBuffer buf, bool udp)
		{
			return false;
		}
	}
}
