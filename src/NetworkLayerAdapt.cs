/*
 * Connects one user's packet socket to an UpperLayerListener and turns incoming packets into
 * listener calls. Start hooks the socket's events to the listener and to PacketReceived, and
 * Dispatch handles one packet at a time under a lock. Some replies trigger the next request
 * themselves. The login chain is login token, then login, then the file agent key, and the contact
 * download goes friend list pages, then group names, then grouping pages, then online friend
 * pages. A login Ok reply starts a keep-alive timer that Stop disposes. Start must run before Send
 * or Stop, because the socket field stays null until then.
 */
using System.Threading;

using Jallevex.QQ.QQCore.Bean;
using Jallevex.QQ.QQCore.Network;
using Jallevex.QQ.QQCore.Network.Packet;
using Jallevex.QQ.QQCore.Network.Packet.In;
using Jallevex.QQ.QQCore.Network.Packet.Out;
using Jallevex.QQ.QQCore.Network.Packet._05;

namespace Jallevex.QQ.QQCore
{
	/// <summary>
	/// Joins one user's packet socket to its listener: sends requests, runs the login and the
	/// friend list download, and hands every packet that arrives to its listener call, one at a
	/// time.
	/// </summary>
	public class NetworkLayerAdapt
	{
		/// <summary>
		/// Milliseconds, used as both the first delay and the period of the keep-alive timer, so
		/// the first KeepAlivePacket goes out 60 seconds after login Ok and every 60 seconds after
		/// that.
		/// </summary>
		private const int KEEP_ALIVE_INTERVAL = 60000;

		private readonly QQUser user;
		private readonly UpperLayerListener listener;
		private readonly QQCache cache = new QQCache();
		/// <summary>
		/// Lock object that serialises Dispatch, so listener calls for two packets never overlap
		/// even if the socket raises PacketReceiving on different threads.
		/// </summary>
		private readonly object dispatching = new object();
		/// <summary>
		/// Null until Start assigns it; Send and Stop dereference it without a check.
		/// </summary>
		private PacketSocket socket;
		/// <summary>
		/// Created by a login Ok reply and disposed by Stop; null before the first successful
		/// login.
		/// </summary>
		private Timer keepAlive;
		/// <summary>
		/// True from a login Ok reply until Stop, and decides whether Stop sends a LogoutPacket.
		/// </summary>
		private bool loggedIn;

		/// <summary>
		/// Attaches itself to the listener as its Adapter.
		/// </summary>
		public NetworkLayerAdapt(QQUser user, UpperLayerListener listener)
		{
			this.user = user;
			this.listener = listener;
			// Plain assignment, so building a second adapter with the same listener leaves the
			// listener pointing at the newer one.
			listener.Adapter = this;
		}

		public QQCache Cache
		{
			get { return this.cache; }
		}

		public void Start(string host, int port)
		{
			this.Start(new PacketSocket(this.user), host, port);
		}

		public void Start(string host, int port, Proxy proxy)
		{
			this.Start(new PacketSocket(this.user, proxy.Type, proxy.EndPoint, proxy.Username, proxy.Password), host, port);
		}

		/// <summary>
		/// All handlers are attached before Connect, so events raised while connecting already
		/// reach this adapter and the listener.
		/// </summary>
		private void Start(PacketSocket socket, string host, int port)
		{
			this.socket = socket;
			socket.PacketReceiving += this.PacketReceived;
			socket.PacketParserFailing += this.listener.PacketParserFail;
			socket.SocketError += this.listener.SocketError;
			socket.SocketConnecting += delegate { this.listener.SocketConnected(); };
			socket.Connect(host, port);
		}

		public void Send(OutPacket packet)
		{
			this.socket.Send(packet);
		}

		/// <summary>
		/// Logs out when logged in, then stops the socket and with it its thread.
		/// </summary>
		public void Stop()
		{
			// The timer is disposed first, so no new keep-alive is scheduled after the logout is
			// sent.
			if (this.keepAlive != null)
				this.keepAlive.Dispose();
			if (this.loggedIn)
				this.Send(new LogoutPacket(this.user));
			// Reset here so that a second Stop sends no second logout.
			this.loggedIn = false;
			this.socket.Stop();
		}

		/// <summary>
		/// Pages the friend list; the group names, the friend grouping and the online friends
		/// follow, each once the one before is complete.
		/// </summary>
		public void GetFriendList()
		{
			this.Send(new GetFriendListPacket(this.user));
		}

		public void SendGetUserInfoPacket(uint uin)
		{
			GetUserInfoPacket packet = new GetUserInfoPacket(this.user);
			packet.Uin = uin;
			this.Send(packet);
		}

		public void SendChangeStatusPacket(bool hidden)
		{
			ChangeStatusPacket packet = new ChangeStatusPacket(this.user);
			packet.Status = hidden ? Status.Hidden : Status.Online;
			this.Send(packet);
		}

		public void SendRequestLoginTokenPacket()
		{
			this.Send(new RequestLoginTokenPacket(this.user));
		}

		private void PacketReceived(object sender, InPacket packet)
		{
			lock (this.dispatching)
				this.Dispatch(packet);
		}

		private void Dispatch(InPacket packet)
		{
			// Matches on the packet's runtime type, and the first matching case wins, so the
			// _05InPacket and default cases only catch packets that no earlier case took.
			switch (packet)
			{
				case RequestLoginTokenReplyPacket p:
					this.listener.RequestLoginTokenReply(p.ReplyCode);
					// The token is stored on the user before the LoginPacket is built from that
					// user; a non-Ok reply only reaches the listener and stops the chain.
					if (p.ReplyCode == RequestLoginTokenReply.Ok)
					{
						this.user.LoginToken = p.Token;
						this.Send(new LoginPacket(this.user));
					}
					break;
				case LoginReplyPacket p:
					this.LoginReplied(p);
					break;
				case KeepAliveReplyPacket p:
					this.listener.KeepAliveReply(p.Ip, p.Port, p.Onlines);
					break;
				case GetFriendListReplyPacket p:
					this.listener.GetFriendListReply(p.Position, p.Friends);
					// Each page's Position goes back as the StartPosition of the next request
					// until a reply says End. For example, a reply at position p leads to a
					// request starting at p. End closes the friend list and starts the group names
					// request.
					if (p.Position != FriendListPosition.End)
					{
						GetFriendListPacket next = new GetFriendListPacket(this.user);
						next.StartPosition = p.Position;
						this.Send(next);
						break;
					}
					this.listener.GotAllFriendList();
					this.Send(new GroupingNamesOpPacket(this.user));
					break;
				case GroupingNamesOpReplyPacket p:
					this.listener.GroupingNamesOpReply(p.ReplyCode, p.GroupNames);
					// An UploadGrouping reply ends the chain here. Any other sub-command is
					// treated as a download, which continues with the friend grouping pages.
					if (p.SubCommand == GroupingSubCommand.UploadGrouping)
					{
						this.listener.GroupNamesSent();
						break;
					}
					this.listener.GroupNamesGot();
					this.Send(new DownloadFriendGroupingPacket(this.user));
					break;
				case DownloadFriendGroupingReplyPacket p:
					this.listener.DownloadFriendGroupingReply(p.ReplyCode, p.Position, p.Friends);
					// Paging repeats while Position is not Start; here Start, not End, is the
					// value that finishes the grouping download and leads to the online-friend
					// request.
					if (p.Position != FriendGroupingPosition.Start)
					{
						DownloadFriendGroupingPacket next = new DownloadFriendGroupingPacket(this.user);
						next.StartPosition = p.Position;
						this.Send(next);
						break;
					}
					this.listener.GotAllFriendGrouping();
					this.Send(new GetFriendOnlinePacket(this.user));
					break;
				case GetFriendOnlineReplyPacket p:
					this.listener.GetFriendOnlineReply(p.Position, p.OnlineFriends);
					// The same paging as the friend list, ending with GotAllFriendOnline and no
					// further request.
					if (p.Position != FriendOnlinePosition.End)
					{
						GetFriendOnlinePacket next = new GetFriendOnlinePacket(this.user);
						next.StartPosition = p.Position;
						this.Send(next);
						break;
					}
					this.listener.GotAllFriendOnline();
					break;
				case ReceiveIMPacket p:
					// The acknowledgement echoes the packet's reply key and sequence, and it is
					// sent before the listener sees the message.
					ReceiveIMReplyPacket ack = new ReceiveIMReplyPacket(this.user);
					ack.ReplyKey = p.ReplyKey;
					ack.Sequence = p.Sequence;
					this.Send(ack);
					this.IMReceived(p);
					break;
				case ClusterCommandReplyPacket p:
					this.ClusterReplied(p);
					break;
				case FriendCommentCommandReplyPacket p:
					// Download and BatchDownload replies carry their remark data; every other
					// sub-command reaches the listener with only its reply code.
					if (p.SubCommand == FriendCommentCommand.Download)
						this.listener.FriendCommentCommandReply_Download(p.Uin, p.HasRemark, p.Remark);
					else if (p.SubCommand == FriendCommentCommand.BatchDownload)
						this.listener.FriendCommentCommandReply_BatchDownload(p.MoreRemarks, p.Remarks);
					else
						this.listener.FriendCommentCommandReply(p.SubCommand, p.ReplyCode);
					break;
				case RequestKeyReplyPacket p:
					// The key and token are kept only when an Ok reply answers a FileAgentKey
					// request; the listener is told the reply code in every case.
					if (p.ReplyCode == RequestKeyReply.Ok && p.Request == Request.FileAgentKey)
					{
						this.user.FileAgentKey = p.Key;
						this.user.FileAgentToken = p.Token;
					}
					this.listener.RequestKeyReply(p.ReplyCode);
					break;
				case GetUserInfoReplyPacket p:
					this.listener.GetUserInfoReply(p.ContactInfo);
					break;
				case ModifyInfoReplyPacket p:
					this.listener.ModifyInfoReply(p.Success);
					break;
				case ChangeStatusReplyPacket p:
					this.listener.ChangeStatusReply(p.ReplyCode);
					break;
				case SendIMReplyPacket p:
					this.listener.SendIMReply(p.ReplyCode);
					break;
				case SearchUserReplyPacket p:
					this.listener.SearchUserReply(p.Finished, p.Users);
					break;
				case AdvancedSearchUserReplyPacket p:
					this.listener.AdvancedSearchUserReply(p.ReplyCode, p.Page, p.Users, p.Finished);
					break;
				case AddFriendReplyPacket p:
					this.listener.AddFriendReply(p.ReplyCode, p.To);
					break;
				case AddFriendAuthReplyPacket p:
					this.listener.AddFriendAuthReply(p.ReplyCode);
					break;
				case DeleteFriendReplyPacket p:
					this.listener.DeleteFriendReply(p.ReplyCode);
					break;
				case RemoveSelfReplyPacket p:
					this.listener.RemoveSelfReply(p.ReplyCode);
					break;
				case SystemNotificationPacket p:
					this.listener.SystemNotify(p.Type, p.From, p.To, p.Message);
					break;
				case FriendChangeStatusPacket p:
					this.listener.FriendStatusChange(p.FriendStatus, p.MyUin);
					break;
				case UploadFriendGroupingReplyPacket p:
					this.listener.UploadFriendGroupingReply(p.ReplyCode);
					break;
				case SendSMSReplyPacket p:
					this.listener.SendSMSReply(p.ToUser, p.UserReply, p.PhoneReply, p.Message);
					break;
				case GetTempClusterOnlineMemberReplyPacket p:
					this.listener.GetTempClusterOnlineMemberReply(p.ReplyCode, p.Onlines);
					break;
				case RequestAgentReplyPacket p:
					this.listener.RequestAgentReply(p.ReplyCode, p.SessionId, p.RedirectIp, p.RedirectPort, p.Message);
					break;
				case RequestFaceReplyPacket p:
					this.listener.RequestFaceReply(p.SessionId);
					break;
				case TransferReplyPacket p:
					this.listener.TransferReply(p.SessionId, p.FileName, p.FileNameMD5, p.Data, p.ImageLength, p.Md5);
					break;
				case BeginTransferReplyPacket p:
					this.listener.BeginTransferReply(p.SessionId);
					break;
				case _05InPacket _:
					this.listener.Unknown05InReceive();
					break;
				default:
					this.listener.UnknownBasicReceive();
					break;
			}
		}

		/// <summary>
		/// Ok keeps the session key and readies the session; a redirect reconnects to the host
		/// the server names unless the listener takes that on itself.
		/// </summary>
		private void LoginReplied(LoginReplyPacket p)
		{
			// On Ok, the session key is stored and loggedIn is set before the listener hears
			// LoginReply_Ok. The optional file agent key request and the timer follow, and
			// AdapterReady comes last.
			switch (p.ReplyCode)
			{
				case LoginReply.Ok:
					this.user.SessionKey = p.SessionKey;
					this.loggedIn = true;
					this.listener.LoginReply_Ok();
					// When NoAutoRequestKey is true, no file agent key is requested, and
					// FileAgentKey and FileAgentToken stay as they were.
					if (!this.listener.NoAutoRequestKey)
					{
						RequestKeyPacket request = new RequestKeyPacket(this.user);
						request.Request = Request.FileAgentKey;
						this.Send(request);
					}
					// A System.Threading.Timer callback runs on a thread-pool thread outside the
					// dispatching lock, so keep-alive sends can overlap with Dispatch.
					this.keepAlive = new Timer(delegate { this.Send(new KeepAlivePacket(this.user)); }, null, KEEP_ALIVE_INTERVAL, KEEP_ALIVE_INTERVAL);
					this.listener.AdapterReady();
					break;
				case LoginReply.Redirect:
					// The listener always hears of the redirect; the socket reconnects to the
					// named address only when NoAutoRedirect is false.
					this.listener.LoginReply_BeginRedirect(p.RedirectIp, p.RedirectPort);
					if (!this.listener.NoAutoRedirect)
						this.socket.Reconnect(p.RedirectIp, p.RedirectPort);
					break;
				case LoginReply.PasswordError:
					this.listener.LoginReply_PasswordError(p.Message);
					break;
				default:
					this.listener.LoginReply_Error();
					break;
			}
		}

		private void IMReceived(ReceiveIMPacket p)
		{
			ReceiveIMHeader header = p.Header;
			// Header types not listed below produce no listener call.
			switch (header.Type)
			{
				case RecvIM.Friend:
				case RecvIM.Stranger:
					// Friend and stranger messages are split by the normal header's sub-type;
					// sub-types not listed here are dropped without a call.
					switch (p.NormalHeader.Type)
					{
						case IMSubType.Normal:
							this.listener.IMReceive_Normal(header, p.NormalHeader, p.NormalIM);
							break;
						case IMSubType.TCPRequest:
						case IMSubType.UDPRequest:
							this.listener.IMReceive_Request(header, p.NormalHeader, p.FileArgs, p.FileInfo);
							break;
						case IMSubType.AcceptTCPRequest:
						case IMSubType.AcceptUDPRequest:
							this.listener.IMReceive_Accept(header, p.NormalHeader, p.FileArgs);
							break;
					}
					break;
				case RecvIM.SMS:
					this.listener.IMReceive_SMS(header, p.Sms);
					break;
				case RecvIM.MobileQQ:
					this.listener.IMReceive_MobileQQ(header, p.Sms);
					break;
				case RecvIM.ClusterIM:
					this.listener.IMReceive_ClusterIM(header, p.ClusterIM);
					break;
				case RecvIM.TempClusterIM:
					this.listener.IMReceive_TempClusterIM(header, p.ClusterIM);
					break;
				case RecvIM.UnknownClusterIM:
					this.listener.IMReceive_UnknownClusterIM(header, p.ClusterIM);
					break;
				case RecvIM.AddedToCluster:
				case RecvIM.DeleteFromCluster:
				case RecvIM.CreateCluster:
					// Added, deleted and created notices share one call, and the header's type
					// tells them apart.
					this.listener.IMReceive_ClusterNotify(header, p.Sender, p.ClusterType, p.ExternalId);
					break;
				case RecvIM.RequestJoinCluster:
				case RecvIM.ApproveJoinCluster:
				case RecvIM.RejectJoinCluster:
					this.listener.IMReceive_ClusterJoin(header, p.Sender, p.ClusterType, p.ExternalId, p.Message);
					break;
				case RecvIM.SystemMsg:
					// The raw SystemType is cast to SystemMsg with no range check.
					this.listener.IMReceive_SystemMessage(header, (SystemMsg)p.SystemType, p.Message);
					break;
			}
		}

		/// <summary>
		/// A reply that is not Ok carries only its message.
		/// </summary>
		private void ClusterReplied(ClusterCommandReplyPacket p)
		{
			if (p.ReplyCode != ClusterCommandReply.Ok)
			{
				this.listener.ClusterCommandReply_Error(p.ErrorMessage);
				return;
			}
			// SendIM and SendIMEx share one listener call; sub-commands not listed here produce no
			// call at all.
			switch (p.SubCommand)
			{
				case ClusterCommand.CreateCluster:
					this.listener.ClusterCommandReply_CreateCluster(p.ClusterId, p.ExternalId);
					break;
				case ClusterCommand.ModifyMember:
					this.listener.ClusterCommandReply_ModifyMember(p.ClusterId);
					break;
				case ClusterCommand.ModifyClusterInfo:
					this.listener.ClusterCommandReply_ModifyClusterInfo(p.ClusterId);
					break;
				case ClusterCommand.GetClusterInfo:
					this.listener.ClusterCommandReply_GetClusterInfo(p.ClusterId, p.ExternalId, p.Info, p.Members);
					break;
				case ClusterCommand.ActivateCluster:
					this.listener.ClusterCommandReply_ActiveCluster(p.ClusterId);
					break;
				case ClusterCommand.SearchCluster:
					this.listener.ClusterCommandReply_SearchCluster(p.SearchType, p.Clusters);
					break;
				case ClusterCommand.JoinCluster:
					this.listener.ClusterCommandReply_JoinCluster(p.ClusterId, p.JoinReply);
					break;
				case ClusterCommand.JoinClusterAuth:
					this.listener.ClusterCommandReply_JoinClusterAuth(p.ClusterId);
					break;
				case ClusterCommand.ExitCluster:
					this.listener.ClusterCommandReply_ExitCluster(p.ClusterId);
					break;
				case ClusterCommand.SendIM:
				case ClusterCommand.SendIMEx:
					this.listener.ClusterCommandReply_SendIM(p.ClusterId);
					break;
				case ClusterCommand.GetOnlineMember:
					this.listener.ClusterCommandReply_GetOnlineMember(p.ClusterId, p.Members);
					break;
				case ClusterCommand.GetMemberInfo:
					this.listener.ClusterCommandReply_GetMemberInfo(p.ClusterId, p.MemberInfos);
					break;
				case ClusterCommand.CreateTempCluster:
					this.listener.ClusterCommandReply_CreateTempCluster(p.ClusterId, p.ParentClusterId, p.Type);
					break;
				case ClusterCommand.ExitTempCluster:
					this.listener.ClusterCommandReply_ExitTempCluster(p.ClusterId, p.ParentClusterId, p.Type);
					break;
				case ClusterCommand.GetTempCluster:
					this.listener.ClusterCommandReply_GetTempCluster(p.ClusterId, p.ParentClusterId, p.Type, p.Info, p.Members);
					break;
				case ClusterCommand.GetTempClusterMembers:
					this.listener.ClusterCommandReply_GetTempClusterMembers(p.ClusterId, p.ParentClusterId, p.Type, p.Members);
					break;
				case ClusterCommand.SendTempClusterIM:
					this.listener.ClusterCommandReply_SendTempClusterIM(p.ClusterId, p.ParentClusterId, p.Type);
					break;
			}
		}
	}
}
