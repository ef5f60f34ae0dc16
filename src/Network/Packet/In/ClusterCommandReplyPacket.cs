namespace Jallevex.QQ.QQCore.Network.Packet.In
{
	using System.Collections;
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Body: sub-command byte, reply code byte; when the code is not Ok, the error message text to the
	/// end. When Ok, by sub-command:
	/// CreateCluster: cluster id uint, external id uint.
	/// ModifyMember, ModifyClusterInfo, ActivateCluster, JoinClusterAuth, ExitCluster, SendIM, SendIMEx:
	/// cluster id uint.
	/// GetClusterInfo: cluster id uint, external id uint, the cluster info, member uins to the end.
	/// SearchCluster: search type byte, cluster infos to the end.
	/// JoinCluster: cluster id uint, join reply byte.
	/// GetOnlineMember: cluster id uint, member uins to the end.
	/// GetMemberInfo: cluster id uint, friend records to the end.
	/// CreateTempCluster, ExitTempCluster, SendTempClusterIM: type byte, parent cluster id uint,
	/// cluster id uint.
	/// GetTempCluster: the same three, the cluster info, member uins to the end.
	/// GetTempClusterMembers: the same three, member uins to the end.
	/// </summary>
	public sealed class ClusterCommandReplyPacket : BasicInPacket
	{
		private ClusterCommand subCommand;
		private ClusterCommandReply replyCode;
		private string errorMessage;
		private ClusterId clusterId;
		private uint externalId;
		private ClusterInfo info;
		private Uin[] members;
		private ClusterSearch searchType;
		private ClusterInfo[] clusters;
		private ClusterJoin joinReply;
		private QQFriend[] memberInfos;
		private ClusterType type;
		private ClusterId parentClusterId;

		public override string PacketName => "Cluster Command Reply Packet";

		public ClusterCommand SubCommand => this.subCommand;

		public ClusterCommandReply ReplyCode => this.replyCode;

		public string ErrorMessage => this.errorMessage;

		public ClusterId ClusterId => this.clusterId;

		public uint ExternalId => this.externalId;

		public ClusterInfo Info => this.info;

		public Uin[] Members => this.members;

		public ClusterSearch SearchType => this.searchType;

		public ClusterInfo[] Clusters => this.clusters;

		public ClusterJoin JoinReply => this.joinReply;

		public QQFriend[] MemberInfos => this.memberInfos;

		public ClusterType Type => this.type;

		public ClusterId ParentClusterId => this.parentClusterId;

		public ClusterCommandReplyPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user)
		{
		}

		protected internal override void ParseBody(ByteBuffer buf)
		{
			this.subCommand = (ClusterCommand) buf.Get();
			this.replyCode = (ClusterCommandReply) buf.Get();
			if (this.replyCode != ClusterCommandReply.Ok)
			{
				this.errorMessage = Util.GetString(buf, buf.Size);
				return;
			}
			switch (this.subCommand)
			{
				case ClusterCommand.CreateCluster:
				case ClusterCommand.GetClusterInfo:
					this.clusterId = buf.GetUInt();
					this.externalId = buf.GetUInt();
					break;
				case ClusterCommand.ModifyMember:
				case ClusterCommand.ModifyClusterInfo:
				case ClusterCommand.ActivateCluster:
				case ClusterCommand.JoinClusterAuth:
				case ClusterCommand.ExitCluster:
				case ClusterCommand.SendIM:
				case ClusterCommand.SendIMEx:
				case ClusterCommand.GetOnlineMember:
					this.clusterId = buf.GetUInt();
					break;
				case ClusterCommand.SearchCluster:
					this.searchType = (ClusterSearch) buf.Get();
					ArrayList clusterList = new ArrayList();
					while (buf.HasRemaining)
					{
						ClusterInfo item = new ClusterInfo();
						item.ReadBean(buf);
						clusterList.Add(item);
					}
					this.clusters = (ClusterInfo[]) clusterList.ToArray(typeof(ClusterInfo));
					return;
				case ClusterCommand.JoinCluster:
					this.clusterId = buf.GetUInt();
					this.joinReply = (ClusterJoin) buf.Get();
					break;
				case ClusterCommand.GetMemberInfo:
					this.clusterId = buf.GetUInt();
					ArrayList friendList = new ArrayList();
					while (buf.HasRemaining)
					{
						QQFriend item = new QQFriend();
						item.ReadBean(buf);
						friendList.Add(item);
					}
					this.memberInfos = (QQFriend[]) friendList.ToArray(typeof(QQFriend));
					return;
				case ClusterCommand.CreateTempCluster:
				case ClusterCommand.ExitTempCluster:
				case ClusterCommand.SendTempClusterIM:
				case ClusterCommand.GetTempCluster:
				case ClusterCommand.GetTempClusterMembers:
					this.type = (ClusterType) buf.Get();
					this.parentClusterId = buf.GetUInt();
					this.clusterId = buf.GetUInt();
					break;
				default:
					return;
			}
			if (this.subCommand == ClusterCommand.GetClusterInfo || this.subCommand == ClusterCommand.GetTempCluster)
			{
				this.info = new ClusterInfo();
				this.info.ReadBean(buf);
			}
			// Only the sub-commands with a member list leave bytes here.
			ArrayList uinList = new ArrayList();
			while (buf.HasRemaining)
			{
				uinList.Add((Uin) buf.GetUInt());
			}
			this.members = (Uin[]) uinList.ToArray(typeof(Uin));
		}
	}
}
