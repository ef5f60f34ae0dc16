namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	using System;
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Body: the 20-byte receive header, whose first 16 bytes are kept as the reply key for the
	/// acknowledgement, then by the header's type:
	/// Friend, Stranger: the normal header, then by its sub-type: Normal: the message; TCPRequest,
	/// UDPRequest: the file transfer args, then the file info; AcceptTCPRequest, AcceptUDPRequest: the
	/// file transfer args; any other: nothing.
	/// SMS, MobileQQ: the SMS in its own form.
	/// ClusterIM, TempClusterIM, UnknownClusterIM: the cluster message.
	/// AddedToCluster, DeleteFromCluster, CreateCluster, RequestJoinCluster, ApproveJoinCluster,
	/// RejectJoinCluster: external id uint, cluster type byte, sender uint, then the message text to
	/// the end (only the last three carry one).
	/// SystemMsg: system type byte, then the message text to the end.
	/// </summary>
	public sealed class ReceiveIMPacket : BasicInPacket
	{
		private ReceiveIMHeader header;
		private NormalIMHeader normalHeader;
		private NormalIM normalIM;
		private FileTransferArgs fileArgs;
		private FileInfo fileInfo;
		private SMS sms;
		private ClusterIM clusterIM;
		private uint externalId;
		private ClusterType clusterType;
		private uint sender;
		private string message;
		private SystemIM systemType;
		private byte[] replyKey;

		public override string PacketName => "Receive IM Packet";

		public ReceiveIMHeader Header => this.header;

		public NormalIMHeader NormalHeader => this.normalHeader;

		public NormalIM NormalIM => this.normalIM;

		public FileTransferArgs FileArgs => this.fileArgs;

		public FileInfo FileInfo => this.fileInfo;

		public SMS Sms => this.sms;

		public ClusterIM ClusterIM => this.clusterIM;

		public uint ExternalId => this.externalId;

		public ClusterType ClusterType => this.clusterType;

		public uint Sender => this.sender;

		public string Message => this.message;

		public SystemIM SystemType => this.systemType;

		public byte[] ReplyKey => this.replyKey;

		public ReceiveIMPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.replyKey = new byte[16];
			Array.Copy(buf.Buffer, buf.Offset, this.replyKey, 0, 16);
			this.header.ReadBean(buf);
			switch (this.header.Type)
			{
				case RecvIM.Friend:
				case RecvIM.Stranger:
					this.normalHeader.ReadBean(buf);
					switch (this.normalHeader.Type)
					{
						case IMSubType.Normal:
							this.normalIM.ReadBean(buf);
							break;
						case IMSubType.TCPRequest:
						case IMSubType.UDPRequest:
							this.fileArgs.ReadBean(buf);
							this.fileInfo.ReadBean(buf);
							break;
						case IMSubType.AcceptTCPRequest:
						case IMSubType.AcceptUDPRequest:
							this.fileArgs.ReadBean(buf);
							break;
					}
					break;
				case RecvIM.SMS:
					this.sms.readBindUserSMS(buf);
					break;
				case RecvIM.MobileQQ:
					this.sms.readMobileQQSMS(buf);
					break;
				case RecvIM.ClusterIM:
				case RecvIM.TempClusterIM:
				case RecvIM.UnknownClusterIM:
					this.clusterIM.ReadBean(buf);
					break;
				case RecvIM.AddedToCluster:
				case RecvIM.DeleteFromCluster:
				case RecvIM.CreateCluster:
				case RecvIM.RequestJoinCluster:
				case RecvIM.ApproveJoinCluster:
				case RecvIM.RejectJoinCluster:
					this.externalId = buf.GetUInt();
					this.clusterType = (ClusterType) buf.Get();
					this.sender = buf.GetUInt();
					this.message = Util.GetString(buf, buf.Size);
					break;
				case RecvIM.SystemMsg:
					this.systemType = (SystemIM) buf.Get();
					this.message = Util.GetString(buf, buf.Size);
					break;
			}
		}
	}
}
