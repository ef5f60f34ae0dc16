/*
 * Builds the request for a user's details. Its body is only the uin, which PutBody writes as a
 * four-byte uint, and Uin is 0 until it is set.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Get User Info. Body: Uin uint.
	/// </summary>
	public sealed class GetUserInfoPacket : BasicOutPacket
	{
		private uint uin;

		public override string PacketName
		{
			get { return "Get User Info Packet"; }
		}

		public uint Uin
		{
			get { return this.uin; }
			set { this.uin = value; }
		}

		public GetUserInfoPacket(QQUser user) : base(Command.GetUserInfo, true, user)
		{
		}

		public GetUserInfoPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void PutBody(ByteBuffer buf)
		{
			buf.PutUInt(this.uin);
		}
	}
}
