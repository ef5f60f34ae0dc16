/*
 * Reads the server's list of the members of a temporary cluster who are online, as uins, along
 * with the sub-command and reply code that precede them.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	using System.Collections;

	/// <summary>
	/// Body: sub-command byte, reply code byte, then the online members' uins to the end.
	/// </summary>
	public sealed class GetTempClusterOnlineMemberReplyPacket : BasicInPacket
	{
		private SubCommand subCommand;
		private GetTempClusterOnlineMemberReply replyCode;
		private uint[] onlines;

		public override string PacketName => "Get Temp Cluster Online Member Reply Packet";

		public SubCommand SubCommand => this.subCommand;

		public GetTempClusterOnlineMemberReply ReplyCode => this.replyCode;

		public uint[] Onlines => this.onlines;

		public GetTempClusterOnlineMemberReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.subCommand = (SubCommand) buf.Get();
			this.replyCode = (GetTempClusterOnlineMemberReply) buf.Get();
			ArrayList uinList = new ArrayList();
			// Each uin takes four bytes and the loop runs until the body is used up, so a 10-byte
			// body gives two uins and a body holding only the two leading bytes gives an empty
			// array.
			while (buf.HasRemaining)
			{
				uinList.Add(buf.GetUInt());
			}
			this.onlines = (uint[]) uinList.ToArray(typeof(uint));
		}
	}
}
