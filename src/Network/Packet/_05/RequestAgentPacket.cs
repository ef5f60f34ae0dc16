/*
 * Builds a RequestAgent packet whose body carries the user's FileAgentToken, then the cluster id,
 * image length, the supplied MD5 and an MD5 of the file name.
 */
using Jallevex.QQ.QQCore.Bean;
namespace Jallevex.QQ.QQCore.Network.Packet._05
{
	public sealed class RequestAgentPacket : _05OutPacket
	{
		private uint clusterId;
		private uint imageLength;
		private byte[] md5;
		private string fileName;
		public override string PacketName
		{
			get
			{
				return "Request Agent Packet";
			}
		}
		/// <summary>
		/// 14 equals the 8, 4 and 2 bytes PutBody writes before the token, so the value lines up
		/// with the end of the token; for example, a 16-byte token gives 30.
		/// </summary>
		internal protected override int CryptographStart
		{
			get
			{
				return 14 + this.user.FileAgentToken.Length;
			}
		}
		public uint ClusterId
		{
			get
			{
				return this.clusterId;
			}
			set
			{
				this.clusterId = value;
			}
		}
		public uint ImageLength
		{
			get
			{
				return this.imageLength;
			}
			set
			{
				this.imageLength = value;
			}
		}
		public byte[] Md5
		{
			get
			{
				return this.md5;
			}
			set
			{
				this.md5 = value;
			}
		}
		public string FileName
		{
			get
			{
				return this.fileName;
			}
			set
			{
				this.fileName = value;
			}
		}
		public RequestAgentPacket(QQUser user) : base(Command.RequestAgent, true, user)
		{
		}
		public RequestAgentPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}
		/// <summary>
		/// Md5 and FileName must be set before writing. The file name is sent only as its hash.
		/// </summary>
		internal protected override void PutBody(ByteBuffer buf)
		{
			buf.PutLong(0x100000000000000L);
			buf.PutUInt(0u);
			buf.PutUShort((ushort)this.user.FileAgentToken.Length);
			buf.Put(this.user.FileAgentToken);
			buf.Put(4);
			buf.Put(76);
			buf.PutUInt(this.clusterId);
			buf.PutUInt(this.imageLength);
			buf.Put(this.md5);
			buf.Put(Util.DoMD5(Util.GetBytes(this.fileName)));
			buf.PutUShort(0);
		}
	}
}
