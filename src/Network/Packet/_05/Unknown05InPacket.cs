/*
 * Accepts a _05InPacket without parsing it: CryptographStart returns -1 and ParseBody reads
 * nothing.
 */
using Jallevex.QQ.QQCore.Bean;
namespace Jallevex.QQ.QQCore.Network.Packet._05
{
	public sealed class Unknown05InPacket : _05InPacket
	{
		internal protected override int CryptographStart
		{
			get
			{
				return -1;
			}
		}
		public Unknown05InPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}
		public Unknown05InPacket(ByteBuffer buf, QQUser user) : base(buf, user)
		{
		}
		/// <summary>
		/// Leaves the body unread.
		/// </summary>
		internal protected override void ParseBody(ByteBuffer buf)
		{
		}
	}
}
