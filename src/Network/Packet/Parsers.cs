using System;
using Jallevex.QQ.QQCore.Network.Packet._05;

namespace Jallevex.QQ.QQCore.Network.Packet
{
	/// <summary>
	/// Chooses the parser for the packet at a buffer's offset, the basic family or the 0x05 one,
	/// and moves the offset past that packet whether or not it could be read.
	/// </summary>
	public sealed class Parsers
	{
		private static readonly IParser[] parsers = { new BasicParser(), new Unknown05Parser() };

		private Parsers()
		{
		}

		private static IParser Find(ByteBuffer buf, bool udp)
		{
			foreach (IParser parser in parsers)
				if (parser.Accept(buf, udp))
					return parser;
			return null;
		}

		public static bool Accept(ByteBuffer buf, bool udp)
		{
			return Find(buf, udp) != null;
		}

		public static InPacket ParserIncoming(ByteBuffer buf, bool udp, QQUser user)
		{
			return (InPacket)Parse(buf, udp, user, true);
		}

		/// <summary>
		/// Reads a packet a client sent, as the server does.
		/// </summary>
		public static OutPacket ParserOutcoming(ByteBuffer buf, bool udp, QQUser user)
		{
			return (OutPacket)Parse(buf, udp, user, false);
		}

		/// <summary>
		/// Any failure while reading becomes a PacketParseException.
		/// </summary>
		private static Packet Parse(ByteBuffer buf, bool udp, QQUser user, bool incoming)
		{
			IParser parser = Find(buf, udp);
			int start = buf.Offset;
			int length = parser.GetLength(buf, udp);
			try
			{
				if (incoming)
					return parser.ParseIncoming(buf, length, udp, user);
				return parser.ParseOutcoming(buf, length, udp, user);
			}
			catch (Exception e) when (!(e is PacketParseException))
			{
				throw new PacketParseException(e.Message, e);
			}
			finally
			{
				buf.Offset = start + length;
			}
		}
	}
}
