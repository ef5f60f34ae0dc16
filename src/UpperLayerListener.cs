/*
 * Declares the listener that the basic network layer reports to, implemented by user code. It
 * exposes two read-only flags and a read-write NetworkLayerAdapt, then one method per event:
 * adapter and socket state changes, followed by replies and incoming messages for friends,
 * clusters, temporary clusters, IMs, SMS, login, keys and file transfer. Most methods take reply
 * codes and decoded values as arguments; several take none and only signal that a step happened.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Jallevex.QQ.QQCore.Bean;
using Jallevex.QQ.QQCore.Misc;
using Jallevex.QQ.QQCore.Network;
using Jallevex.QQ.QQCore.Network.Packet;

namespace Jallevex.QQ.QQCore
{
    /// <summary>
    /// Basic Layer 的事件监听
    /// 由用户自定义
    /// </summary>
    public interface UpperLayerListener
    {
        #region 可能用到的公有变量
        bool NoAutoRedirect
        {
            get;
        }
        bool NoAutoRequestKey
        {
            get;
        }
        /// <summary>
        /// Unlike the two flags, this property is also settable, so the adapter an implementation
        /// refers to can be assigned or replaced from outside.
        /// </summary>
        NetworkLayerAdapt Adapter
        {
            get;
            set;
        }
        #endregion

        #region 方法
        /// <summary>
        /// Basic Layer 各种事件
        /// </summary>

        // event for UpperLayerAdapt
        void AdapterReady();
        void GotAllFriendGrouping();
        void GotAllFriendList();
        void GotAllFriendOnline();
        void GroupNamesGot();
        void GroupNamesSent();
        /// <summary>
        /// Takes no arguments, unlike the SocketConnected delegate in the network namespace, which
        /// also carries host and port.
        /// </summary>
        void SocketConnected();
        /// <summary>
        /// Matches the PacketParserFailed delegate's parameters, so this method can be passed
        /// directly as a handler for that delegate.
        /// </summary>
        void PacketParserFail(object sender, PacketParseException e);
        /// <summary>
        /// Likewise matches the SocketError delegate's sender-and-exception signature.
        /// </summary>
        void SocketError(object sender, Exception ex);

        // event for QQNetworkLayer
        void AddFriendAuthReply(AddFriendAuthReply replyCode);
        void AddFriendReply(FriendAuth replyCode, uint to);
        /// <summary>
        /// The users arrive together with a page index and a finished flag.
        /// </summary>
        void AdvancedSearchUserReply(AdvancedSearchReply replyCode, int page, AdvancedUserInfo[] users, bool finished);
        void ChangeStatusReply(ChangeStatusReply replyCode);
        /// <summary>
        /// The temporary-cluster replies all identify the cluster by its id, its parent cluster's
        /// id and its ClusterType; only the Get variants add data.
        /// </summary>
        void ClusterCommandReply_CreateTempCluster(ClusterId clusterId, ClusterId parentClusterId,
            ClusterType type);
        void ClusterCommandReply_ExitTempCluster(ClusterId clusterId, ClusterId parentClusterId, 
            ClusterType type);
        void ClusterCommandReply_GetTempCluster(ClusterId clusterId, ClusterId parentClusterId,
            ClusterType type, ClusterInfo info, Uin[] members);
        void ClusterCommandReply_GetTempClusterMembers(ClusterId clusterId, ClusterId parentClusterId,
            ClusterType type, Uin[] members);
        void ClusterCommandReply_SendTempClusterIM(ClusterId clusterId, ClusterId parentClusterId,
            ClusterType type);
        void GetTempClusterOnlineMemberReply(GetTempClusterOnlineMemberReply replyCode, uint[] onlines);
        void ClusterCommandReply_ActiveCluster(ClusterId clusterId);
        void ClusterCommandReply_CreateCluster(ClusterId clusterId, uint externalId);
        /// <summary>
        /// Unlike the other cluster replies, errors carry only a message and no ClusterId.
        /// </summary>
        void ClusterCommandReply_Error(string errorMessage);
        void ClusterCommandReply_ExitCluster(ClusterId clusterId);
        void ClusterCommandReply_GetClusterInfo(ClusterId clusterId, uint externalId, ClusterInfo info, Uin[] members);
        void ClusterCommandReply_GetMemberInfo(ClusterId clusterId, QQFriend[] memberInfos);
        void ClusterCommandReply_GetOnlineMember(ClusterId clusterId, Uin[] onlineMembers);
        void ClusterCommandReply_JoinCluster(ClusterId clusterId, ClusterJoin joinReply);
        void ClusterCommandReply_JoinClusterAuth(ClusterId clusterId);
        void ClusterCommandReply_ModifyClusterInfo(ClusterId clusterId);
        void ClusterCommandReply_ModifyMember(ClusterId clusterId);
        void ClusterCommandReply_SearchCluster(ClusterSearch searchType, ClusterInfo[] clusters);
        void ClusterCommandReply_SendIM(ClusterId clusterId);
        void DeleteFriendReply(DeleteFriendReply replyCode);
        /// <summary>
        /// The grouping, list and online replies each carry a position value of its own type
        /// alongside the entries.
        /// </summary>
        void DownloadFriendGroupingReply(DownloadFriendGroupingReply replyCode, FriendGroupingPosition position, DownloadFriendEntry[] friends);

        void FriendCommentCommandReply_BatchDownload(bool moreRemarks, FriendRemarkCollection remarks);
        void FriendCommentCommandReply_Download(uint uin, bool hasRemark, FriendRemark remark);
        void FriendCommentCommandReply(FriendCommentCommand subCommand, FriendCommentCommandReply replyCode);
        /// <summary>
        /// Also passes myUin with the changed status.
        /// </summary>
        void FriendStatusChange(FriendStatus friendStatus, uint myUin);

        void GetFriendListReply(FriendListPosition position, QQFriend[] friends);
        void GetFriendOnlineReply(FriendOnlinePosition position, FriendOnlineEntry[] onlineFriends);
        void GetUserInfoReply(ContactInfo contactInfo);

        /// <summary>
        /// Group names come as an untyped ArrayList, so an implementation must cast each element
        /// itself.
        /// </summary>
        void GroupingNamesOpReply(GroupingNamesOpReply replyCode, ArrayList groupNames);

        /// <summary>
        /// All IMReceive methods take the ReceiveIMHeader first; the accept, normal and request
        /// variants also take a NormalIMHeader.
        /// </summary>
        void IMReceive_Accept(ReceiveIMHeader header, NormalIMHeader normalHeader,
                FileTransferArgs fileArgs);
        void IMReceive_ClusterIM(ReceiveIMHeader header, ClusterIM clusterIM);
        void IMReceive_ClusterJoin(ReceiveIMHeader header, uint sender, ClusterType clusterType, 
            uint externalId, string message);
        void IMReceive_ClusterNotify(ReceiveIMHeader header, uint sender, ClusterType clusterType,
            uint externalId);
        /// <summary>
        /// MobileQQ and SMS messages share the same SMS payload type.
        /// </summary>
        void IMReceive_MobileQQ(ReceiveIMHeader header, SMS sms);
        void IMReceive_Normal(ReceiveIMHeader header, NormalIMHeader normalHeader, NormalIM normalIM);
        void IMReceive_Request(ReceiveIMHeader header, NormalIMHeader normalHeader,
                FileTransferArgs fileArgs, FileInfo fileInfo);
        void IMReceive_SMS(ReceiveIMHeader header, SMS sms);
        void IMReceive_SystemMessage(ReceiveIMHeader header, SystemMsg type, string systemMessage);
        void IMReceive_TempClusterIM(ReceiveIMHeader header, ClusterIM clusterIM);
        void IMReceive_UnknownClusterIM(ReceiveIMHeader header, ClusterIM clusterIM);

        /// <summary>
        /// The address arrives as a string, with the port as uint.
        /// </summary>
        void KeepAliveReply(string ip, uint port, uint onlines);

        void LoginReply_Error();
        void LoginReply_Ok();
        void LoginReply_PasswordError(string errorMessage);
        /// <summary>
        /// The redirect address here is a raw byte array with an int port, whereas
        /// RequestAgentReply gives a uint port.
        /// </summary>
        void LoginReply_BeginRedirect(byte[] redirectIp, int redirectPort);

        void ModifyInfoReply(bool success);

        void RemoveSelfReply(RemoveSelfReply replyCode);
        void RequestKeyReply(RequestKeyReply replyCode);
        void RequestLoginTokenReply(RequestLoginTokenReply replyCode);

        void SearchUserReply(bool finished, UserInfo[] users);
        void SendIMReply(SendIMReply replyCode);
        void SendSMSReply(bool toUser, SMSReply userReply, SMSSendReply phoneReply, string replyMessage);
        void SystemNotify(SystemMsg type, uint from, uint to, string message);

        void UploadFriendGroupingReply(UploadFriendGroupingReply replyCode);
        void UnknownBasicReceive();

        /// <summary>
        /// The transfer and agent replies are all keyed by a uint sessionId.
        /// </summary>
        void BeginTransferReply(uint sessionId);
        void RequestAgentReply(RequestAgentReply replyCode,  uint sessionId,
            byte[] redirectIp, uint redirectPort, string message);
        void RequestFaceReply(uint sessionId);
        void TransferReply(uint sessiionId, string fileName, byte[] fileNameMD5,
            byte[] data, uint imageLength, byte[] md5);

        /// <summary>
        /// Takes no arguments, like UnknownBasicReceive.
        /// </summary>
        void Unknown05InReceive();
        #endregion
    }
}
