/*
 * Supplies a base listener whose callbacks are mostly empty virtuals, so a subclass overrides only
 * the replies it needs. Normal and cluster messages arrive as fragments. IMReceive_Normal and
 * IMReceive_ClusterIM push each fragment into its own map. When Push returns true, they join the
 * texts of the popped set in enumeration order and pass one merged message to the abstract
 * IMReceive_Normal0 or IMReceive_ClusterIM0. ToSubTexts splits a string into pieces of at most
 * SUB_TEST_LENGTH characters. The network adapter sits in a settable property that subclasses use
 * to send requests.
 */
using System;
using System.Collections;
using System.Text;

using Jallevex.QQ.QQCore.Misc;
using Jallevex.QQ.QQCore.Network.Packet;
using Jallevex.QQ.QQCore.Bean;

namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Abstract, so only a subclass that supplies the eleven abstract callbacks at the end can be
	/// created.
	/// </summary>
	public abstract class UpperLayerAdapterBase : UpperLayerListener
	{
		/// <summary>
		/// The largest piece ToSubTexts cuts, in characters. It is protected so subclasses can size
		/// text against it too.
		/// </summary>
		protected const int SUB_TEST_LENGTH = 50;
		
		/// <summary>
		/// Keeps normal-message fragments across calls until a Push returns true. It is separate
		/// from clusterMap, so a message id in one never draws fragments from the other.
		/// </summary>
		private readonly FragmentMap normalMap = new FragmentMap();
		private readonly FragmentMap clusterMap = new FragmentMap();

		/// <summary>
		/// Starts null and is set from outside. Nothing in this class reads it, but subclass
		/// callbacks call through it.
		/// </summary>
		private NetworkLayerAdapt adapter;

		/// <summary>
		/// Virtual with a default of false, so a subclass turns the flag on only by overriding it.
		/// </summary>
		public virtual bool NoAutoRedirect	
		{
			get { return false; }
		}

		public virtual bool NoAutoRequestKey
		{
			get { return false; }
		}

		public NetworkLayerAdapt Adapter
		{
			get { return adapter; }
			set { adapter = value; }
		}

		/// <summary>
		/// Cuts text into consecutive pieces of SUB_TEST_LENGTH characters, with only the last
		/// piece shorter.
		/// </summary>
		public static string[] ToSubTexts(string text)		
		{
			// A null text throws on Length here. An empty text skips the loop and returns an empty
			// array.
			int p1 = 0, p2 = text.Length;
			ArrayList strList = new ArrayList();
			
			while(p1 < p2) 
			{
				// Takes a full piece while one fits, else the rest. For 120 characters, p1 is 0,
				// 50 and 100, giving pieces of 50, 50 and 20.
				strList.Add(text.Substring(p1, p1 + SUB_TEST_LENGTH <= p2 ? SUB_TEST_LENGTH : p2 - p1));
				p1 += SUB_TEST_LENGTH;
			}
	
			// Passing typeof(string) makes ToArray build a string array, so the cast succeeds.
			return (String[])strList.ToArray(typeof(string));
		}

		public virtual void AddFriendAuthReply(AddFriendAuthReply replyCode)
		{
		}

		public virtual void AddFriendReply(FriendAuth replyCode, uint to)
		{
			switch(replyCode)
			{
			}
		}

		public virtual void AdvancedSearchUserReply(AdvancedSearchReply replyCode, int page, AdvancedUserInfo[] users, bool finished)
		{
		}

		public virtual void ChangeStatusReply(ChangeStatusReply replyCode)
		{
		}

		public virtual void ClusterCommandReply_CreateTempCluster(ClusterId clusterId, ClusterId parentClusterId, ClusterType type)
		{
		}

		public virtual void ClusterCommandReply_ExitTempCluster(ClusterId clusterId, ClusterId parentClusterId,ClusterType type)
		{
		}

		public virtual void ClusterCommandReply_GetTempCluster(ClusterId clusterId, ClusterId parentClusterId, ClusterType type, ClusterInfo info, Uin[] members)
		{
		}

		public virtual void ClusterCommandReply_GetTempClusterMembers(ClusterId clusterId, ClusterId parentClusterId, ClusterType type, Uin[] members)
		{
		}

		public virtual void ClusterCommandReply_SendTempClusterIM(ClusterId clusterId, ClusterId parentClusterId,ClusterType type)
		{
		}

		public virtual void GetTempClusterOnlineMemberReply(GetTempClusterOnlineMemberReply replyCode, uint[] onlines)
		{
		}

		public virtual void ClusterCommandReply_ActiveCluster(ClusterId clusterId)
		{
		}

		public virtual void ClusterCommandReply_CreateCluster(ClusterId clusterId, uint externalId)
		{
		}
		
		public virtual void ClusterCommandReply_Error(string errorMessage)
		{
		}

		public virtual void ClusterCommandReply_ExitCluster(ClusterId clusterId)
		{
		}

		public virtual void ClusterCommandReply_GetClusterInfo(ClusterId clusterId,uint externalId, ClusterInfo info, Uin[] members)
		{
		}

		public virtual void ClusterCommandReply_GetMemberInfo(ClusterId clusterId, QQFriend[] memberInfos)
		{
		}

		public virtual void ClusterCommandReply_GetOnlineMember(ClusterId clusterId, Uin[] onlineMembers)
		{
		}

		public virtual void ClusterCommandReply_JoinCluster(ClusterId clusterId, ClusterJoin joinReply)
		{
		}

		public virtual void ClusterCommandReply_JoinClusterAuth(ClusterId clusterId)
		{
		}

		public virtual void ClusterCommandReply_ModifyClusterInfo(ClusterId clusterId)
		{
		}

		public virtual void ClusterCommandReply_ModifyMember(ClusterId clusterId)
		{
		}

		public virtual void ClusterCommandReply_SearchCluster(ClusterSearch searchType, ClusterInfo[] clusters)
		{
		}
		
		public virtual void ClusterCommandReply_SendIM(ClusterId clusterId)
		{
		}

		public virtual void DeleteFriendReply(DeleteFriendReply replyCode)
		{
		}

		public virtual void DownloadFriendGroupingReply(DownloadFriendGroupingReply replyCode, FriendGroupingPosition position, DownloadFriendEntry[] friends)
		{
		}

		public virtual void FriendCommentCommandReply_BatchDownload(bool moreRemarks, FriendRemarkCollection remarks)
		{
		}

		public virtual void FriendCommentCommandReply_Download(uint uin, bool hasRemark, FriendRemark remark)
		{
		}

		public virtual void FriendCommentCommandReply(FriendCommentCommand subCommand, FriendCommentCommandReply replyCode)
		{
		}
		
		public virtual void FriendStatusChange(FriendStatus friendStatus, uint myUin)
		{
		}

		public virtual void GetFriendListReply(FriendListPosition position, QQFriend[] friends)
		{
		}

		public virtual void GetFriendOnlineReply(FriendOnlinePosition position, FriendOnlineEntry[] onlineFriends)
		{
		}

		public virtual void GetUserInfoReply(ContactInfo contactInfo)
		{
		}

		public virtual void GroupingNamesOpReply(GroupingNamesOpReply replyCode, ArrayList groupNames)
		{
		}

		public virtual void IMReceive_Accept(ReceiveIMHeader header, NormalIMHeader normalHeader, FileTransferArgs fileArgs)
		{
		}

		/// <summary>
		/// Not virtual, so the merging always runs and subclasses receive cluster messages through
		/// IMReceive_ClusterIM0 instead. When Push returns false, nothing is passed on for this
		/// call.
		/// </summary>
		public void IMReceive_ClusterIM(ReceiveIMHeader header, ClusterIM clusterIM)
		{
			if(clusterMap.Push(clusterIM))
			{
				StringBuilder sb = new StringBuilder();
				
				// The set is fetched by the id of the fragment that made Push return true, and the
				// texts are appended in the order the set enumerates them.
				FragmentSet fs = clusterMap.Pop(clusterIM.MessageId);
				foreach(Fragmentable fragment in fs)
					sb.Append(fragment.Message);
				
				// A Clone of the current fragment keeps its other fields and is given the joined
				// text, so the subclass sees one message with the whole text.
				ClusterIM mergedClusterIM = (ClusterIM)clusterIM.Clone();
				mergedClusterIM.Message = sb.ToString();
				
				IMReceive_ClusterIM0(header, mergedClusterIM);
			}
		}

		public virtual void IMReceive_ClusterJoin(ReceiveIMHeader header, uint sender, ClusterType clusterType, uint externalId, string message)
		{
		}

		public virtual void IMReceive_ClusterNotify(ReceiveIMHeader header, uint sender, ClusterType clusterType, uint externalId)
		{
		}

		public virtual void IMReceive_MobileQQ(ReceiveIMHeader header, SMS sms)
		{
		}

		/// <summary>
		/// Same steps as IMReceive_ClusterIM, but with normalMap and NormalIM. The header and
		/// normalHeader passed on are those of the call whose Push returned true.
		/// </summary>
		public void IMReceive_Normal(ReceiveIMHeader header, NormalIMHeader normalHeader, NormalIM normalIM)
		{
			if(normalMap.Push(normalIM))
			{			
				StringBuilder sb = new StringBuilder();
				
				FragmentSet fs = normalMap.Pop(normalIM.MessageId);
				foreach(Fragmentable fragment in fs)
					sb.Append(fragment.Message);
				
				// The merged message is a Clone of this last fragment with its Message replaced by
				// the joined text.
				NormalIM mergedIM = (NormalIM)normalIM.Clone();
				mergedIM.Message = sb.ToString();
				
				IMReceive_Normal0(header, normalHeader, mergedIM);
			}
		}

		public virtual void IMReceive_Request(ReceiveIMHeader header, NormalIMHeader normalHeader, FileTransferArgs fileArgs, FileInfo fileInfo)
		{
		}

		public virtual void IMReceive_SMS(ReceiveIMHeader header, SMS sms)
		{
		}

		public virtual void IMReceive_SystemMessage(ReceiveIMHeader header, SystemMsg type, string systemMessage)
		{
		}

		public virtual void IMReceive_TempClusterIM(ReceiveIMHeader header, ClusterIM clusterIM)
		{
		}

		public virtual void IMReceive_UnknownClusterIM(ReceiveIMHeader header, ClusterIM clusterIM)
		{
		}

		public virtual void KeepAliveReply(string ip, uint port, uint onlines)
		{
		}

		public virtual void LoginReply_Error()
		{
		}

		public virtual void LoginReply_Ok()
		{
		}

		public virtual void LoginReply_PasswordError(String errorMessage)
		{
		}

		public virtual void LoginReply_BeginRedirect(byte[] redirectIp, int redirectPort)
		{
		}

		public virtual void ModifyInfoReply(bool success)
		{
		}

		public virtual void RemoveSelfReply(RemoveSelfReply replyCode)
		{
		}

		public virtual void RequestKeyReply(RequestKeyReply replyCode)
		{
		}

		public virtual void RequestLoginTokenReply(RequestLoginTokenReply replyCode)
		{
		}

		public virtual void SearchUserReply(bool finished, UserInfo[] users)
		{
		}

		public virtual void SendIMReply(SendIMReply replyCode)
		{
		}

		public virtual void SendSMSReply(bool toUser, SMSReply userReply, SMSSendReply phoneReply, String replyMessage)
		{
		}

		public virtual void SystemNotify(SystemMsg type, uint from, uint to, string message)
		{
		}

		public virtual void UploadFriendGroupingReply(UploadFriendGroupingReply replyCode)
		{
		}

		public virtual void UnknownBasicReceive()
		{
		}

		public virtual void BeginTransferReply(uint sessionId)
		{
		}

		public virtual void RequestAgentReply(RequestAgentReply replyCode, uint sessionId, byte[] redirectIp, uint redirectPort, String message)
		{
		}

		public virtual void RequestFaceReply(uint sessionId)
		{
		}

		public virtual void TransferReply(uint sessiionId, string fileName, byte[] fileNameMD5, byte[] data, uint imageLength, byte[] md5)
		{
		}

		public virtual void Unknown05InReceive()
		{
		}

		/// <summary>
		/// Every concrete subclass must supply these eleven callbacks. OverredAdapter supplies each
		/// one, most as empty bodies.
		/// </summary>
		public abstract void AdapterReady();
		public abstract void GotAllFriendGrouping();
		public abstract void GotAllFriendList();
		public abstract void GotAllFriendOnline();
		public abstract void GroupNamesGot();
		public abstract void GroupNamesSent();
		public abstract void SocketConnected();
		public abstract void IMReceive_ClusterIM0(ReceiveIMHeader header, ClusterIM clusterIM);
		public abstract void IMReceive_Normal0(ReceiveIMHeader header, NormalIMHeader normalHeader, NormalIM normalIM);		
		public abstract void PacketParserFail(object sender, PacketParseException e);
		public abstract void SocketError(object sender, Exception ex);
	}
}
