using System;

namespace Jallevex.QQ.QQCore.Network.Packet
{
	/// <summary>
	/// A received packet that could not be read: a body that does not decrypt, or one shorter
	/// than its layout.
	/// </summary>
	public class PacketParseException : Exception
	{
		public PacketParseException(string message) : base(message)
		{
		}

		public PacketParseException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
