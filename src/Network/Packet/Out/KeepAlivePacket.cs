/*
 * Builds a keep-alive packet whose body is the user's uin written as decimal text bytes.
 */
using System;
using Jallevex.QQ.QQCore.Bean;
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	public sealed class KeepAlivePacket : BasicOutPacket
	{
		public override string PacketName
		{
			get
			{
				return "Keep Alive Packet";
			}
		}
		public KeepAlivePacket(QQUser user) : base(Command.KeepAlive, true, user)
		{
			// Sets the inherited sendCount to 10; the buffer-parsing constructor does not.
			this.sendCount = 10;
		}
		public KeepAlivePacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}
		internal protected override void PutBody(ByteBuffer buf)
		{
			buf.Put(Util.GetBytes(Convert.ToString(this.user.Uin)));
		}
	}
}
