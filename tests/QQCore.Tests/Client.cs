/*
 * Wraps the library's client adapter so that tests can wait for listener callbacks. Every
 * overridden callback appends its name and some of its arguments to a shared list under a lock and
 * pulses any waiters. Take blocks on that same lock until a matching entry appears or ten seconds
 * pass. Each entry is consumed once, oldest first for its name, so two calls of one callback need
 * two Takes. LoggedIn starts the network layer, waits for four login callbacks, then clears
 * everything else recorded, so a test starts from an empty record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Bean;
using Jallevex.QQ.QQCore.Misc;
using Jallevex.QQ.QQCore.Network.Packet;
using ImServer;

namespace QQCore.Tests
{
	/// <summary>
	/// A client as a program would make one: an OverredAdapter joined to a NetworkLayerAdapt, which
	/// records each listener call so that a test can wait for it.
	/// </summary>
	public class Client : OverredAdapter, IDisposable
	{
		/// <summary>
		/// Written by the network threads through Record and read by the test thread through Take
		/// and Seen. Every access locks this list, which is also the object Monitor waits on and
		/// pulses.
		/// </summary>
		private readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();
		public readonly NetworkLayerAdapt Network;

		public Client(uint uin, string password, bool udp) : base(uin, password, udp)
		{
			// User is read here, so the layer can only be made after the base constructor has run.
			// Passing this sends the layer's callbacks to the overrides below.
			this.Network = new NetworkLayerAdapt(this.User, this);
		}

		/// <summary>
		/// Starts the client and waits until what its login asks for has come, then forgets it.
		/// </summary>
		public static Client LoggedIn(Server server, uint uin, string password, bool udp = true)
		{
			// UDP is the default; a test passes false for a client that speaks TCP with
			// length-prefixed packets.
			Client client = new Client(uin, password, udp);
			client.Network.Start("127.0.0.1", server.Port);
			// Each name is taken once. If one does not arrive within Take's ten seconds, the
			// TimeoutException escapes and no client is returned.
			foreach (string name in new[] { "GotAllFriendOnline", "GetUserInfoReply", "ChangeStatusReply", "RequestKeyReply" })
				client.Take(name);
			// Clearing drops whatever else the login recorded, such as LoginReply_Ok, so later
			// Seen checks and Takes see only what the test itself causes.
			lock (client.calls)
				client.calls.Clear();
			return client;
		}

		/// <summary>
		/// The name plus the arguments chosen by each override, in the order the override lists
		/// them, which is not always the listener's own order.
		/// </summary>
		private void Record(string name, params object[] args)
		{
			lock (this.calls)
			{
				this.calls.Add(new KeyValuePair<string, object[]>(name, args));
				// PulseAll rather than Pulse, because several threads may wait in Take for
				// different names; each one wakes, rescans, and waits again if its name is still
				// missing.
				Monitor.PulseAll(this.calls);
			}
		}

		/// <summary>
		/// Waits for the next call of that name not taken yet and returns its arguments.
		/// </summary>
		public object[] Take(string name)
		{
			// The deadline is fixed once, so wake-ups for other names do not stretch the total
			// wait past ten seconds.
			DateTime end = DateTime.Now.AddSeconds(10);
			lock (this.calls)
			{
				while (true)
				{
					// FindIndex returns the earliest match, so calls with the same name are taken
					// in the order they were recorded.
					int i = this.calls.FindIndex(c => c.Key == name);
					if (i >= 0)
					{
						object[] args = this.calls[i].Value;
						// Removing the entry is what marks it as taken: a second Take of the same
						// name waits for a later call.
						this.calls.RemoveAt(i);
						return args;
					}
					// The remaining time shrinks on each pass. Once it reaches zero, the exception
					// lists the names still waiting in the record, which shows what came instead.
					TimeSpan left = end - DateTime.Now;
					if (left <= TimeSpan.Zero)
						throw new TimeoutException(name + " never came; seen: " + string.Join(", ", this.calls.Select(c => c.Key)));
					// Wait releases the lock so that Record can add entries. It returns on a pulse
					// or when the time left runs out, and the loop rescans in either case.
					Monitor.Wait(this.calls, left);
				}
			}
		}

		/// <summary>
		/// The first recorded argument cast to T. The overrides put the value most tests check
		/// first, such as the friend array before its position.
		/// </summary>
		public T Take<T>(string name)
		{
			return (T)this.Take(name)[0];
		}

		/// <summary>
		/// Looks without waiting and without removing anything, so false only means nothing of that
		/// name has arrived yet.
		/// </summary>
		public bool Seen(string name)
		{
			lock (this.calls)
				return this.calls.Exists(c => c.Key == name);
		}

		/// <summary>
		/// Only stops the network; anything recorded stays in the list.
		/// </summary>
		public void Dispose()
		{
			this.Network.Stop();
		}

		/// <summary>
		/// AdapterReady and GetUserInfoReply call the base first, so the adapter's own handling
		/// runs before the call is recorded. The other overrides only record.
		/// </summary>
		public override void AdapterReady() { base.AdapterReady(); this.Record("AdapterReady"); }
		public override void SocketError(object sender, Exception ex) => this.Record("SocketError", ex);
		public override void PacketParserFail(object sender, PacketParseException e) => this.Record("PacketParserFail", e);
		public override void LoginReply_Ok() => this.Record("LoginReply_Ok");
		public override void LoginReply_Error() => this.Record("LoginReply_Error");
		public override void LoginReply_PasswordError(string errorMessage) => this.Record("LoginReply_PasswordError", errorMessage);
		public override void LoginReply_BeginRedirect(byte[] redirectIp, int redirectPort) => this.Record("LoginReply_BeginRedirect", redirectIp, redirectPort);
		/// <summary>
		/// Friends are recorded before position, so Take&lt;QQFriend[]&gt; returns the list.
		/// </summary>
		public override void GetFriendListReply(FriendListPosition position, QQFriend[] friends) => this.Record("GetFriendListReply", friends, position);
		public override void GotAllFriendList() => this.Record("GotAllFriendList");
		public override void GroupingNamesOpReply(GroupingNamesOpReply replyCode, ArrayList groupNames) => this.Record("GroupingNamesOpReply", groupNames);
		public override void GroupNamesGot() => this.Record("GroupNamesGot");
		public override void GroupNamesSent() => this.Record("GroupNamesSent");
		public override void DownloadFriendGroupingReply(DownloadFriendGroupingReply replyCode, FriendGroupingPosition position, DownloadFriendEntry[] friends) => this.Record("DownloadFriendGroupingReply", friends);
		public override void GotAllFriendGrouping() => this.Record("GotAllFriendGrouping");
		public override void GetFriendOnlineReply(FriendOnlinePosition position, FriendOnlineEntry[] onlineFriends) => this.Record("GetFriendOnlineReply", onlineFriends);
		public override void GotAllFriendOnline() => this.Record("GotAllFriendOnline");
		public override void GetUserInfoReply(ContactInfo contactInfo) { base.GetUserInfoReply(contactInfo); this.Record("GetUserInfoReply", contactInfo); }
		public override void ChangeStatusReply(ChangeStatusReply replyCode) => this.Record("ChangeStatusReply", replyCode);
		public override void KeepAliveReply(string ip, uint port, uint onlines) => this.Record("KeepAliveReply", ip, port, onlines);
		public override void SendIMReply(SendIMReply replyCode) => this.Record("SendIMReply", replyCode);
		/// <summary>
		/// Records only IMReceive_Normal0; IMReceive_Normal is not overridden here, so the base
		/// class handles the fragments before this callback.
		/// </summary>
		public override void IMReceive_Normal0(ReceiveIMHeader header, NormalIMHeader normalHeader, NormalIM normalIM) => this.Record("IMReceive_Normal0", normalIM, header);
		public override void IMReceive_SystemMessage(ReceiveIMHeader header, SystemMsg type, string systemMessage) => this.Record("IMReceive_SystemMessage", systemMessage);
		public override void FriendStatusChange(FriendStatus friendStatus, uint myUin) => this.Record("FriendStatusChange", friendStatus, myUin);
		public override void AddFriendReply(FriendAuth replyCode, uint to) => this.Record("AddFriendReply", replyCode, to);
		public override void AddFriendAuthReply(AddFriendAuthReply replyCode) => this.Record("AddFriendAuthReply", replyCode);
		public override void SystemNotify(SystemMsg type, uint from, uint to, string message) => this.Record("SystemNotify", type, from, to, message);
		public override void DeleteFriendReply(DeleteFriendReply replyCode) => this.Record("DeleteFriendReply", replyCode);
		public override void RemoveSelfReply(RemoveSelfReply replyCode) => this.Record("RemoveSelfReply", replyCode);
		public override void ModifyInfoReply(bool success) => this.Record("ModifyInfoReply", success);
		public override void SearchUserReply(bool finished, UserInfo[] users) => this.Record("SearchUserReply", users, finished);
		public override void AdvancedSearchUserReply(AdvancedSearchReply replyCode, int page, AdvancedUserInfo[] users, bool finished) => this.Record("AdvancedSearchUserReply", users, page, finished);
		public override void UploadFriendGroupingReply(UploadFriendGroupingReply replyCode) => this.Record("UploadFriendGroupingReply", replyCode);
		public override void FriendCommentCommandReply(FriendCommentCommand subCommand, FriendCommentCommandReply replyCode) => this.Record("FriendCommentCommandReply", subCommand, replyCode);
		public override void FriendCommentCommandReply_Download(uint uin, bool hasRemark, FriendRemark remark) => this.Record("FriendCommentCommandReply_Download", remark, hasRemark, uin);
		public override void FriendCommentCommandReply_BatchDownload(bool moreRemarks, FriendRemarkCollection remarks) => this.Record("FriendCommentCommandReply_BatchDownload", remarks, moreRemarks);
		public override void ClusterCommandReply_CreateTempCluster(ClusterId clusterId, ClusterId parentClusterId, ClusterType type) => this.Record("ClusterCommandReply_CreateTempCluster", clusterId);
		public override void IMReceive_ClusterNotify(ReceiveIMHeader header, uint sender, ClusterType clusterType, uint externalId) => this.Record("IMReceive_ClusterNotify", externalId, sender);
		public override void ClusterCommandReply_SendIM(ClusterId clusterId) => this.Record("ClusterCommandReply_SendIM", clusterId);
		public override void ClusterCommandReply_SendTempClusterIM(ClusterId clusterId, ClusterId parentClusterId, ClusterType type) => this.Record("ClusterCommandReply_SendTempClusterIM", clusterId);
		public override void IMReceive_ClusterIM0(ReceiveIMHeader header, ClusterIM clusterIM) => this.Record("IMReceive_ClusterIM0", clusterIM);
		public override void IMReceive_TempClusterIM(ReceiveIMHeader header, ClusterIM clusterIM) => this.Record("IMReceive_TempClusterIM", clusterIM);
		public override void ClusterCommandReply_ExitCluster(ClusterId clusterId) => this.Record("ClusterCommandReply_ExitCluster", clusterId);
		public override void ClusterCommandReply_Error(string errorMessage) => this.Record("ClusterCommandReply_Error", errorMessage);
		public override void SendSMSReply(bool toUser, SMSReply userReply, SMSSendReply phoneReply, string replyMessage) => this.Record("SendSMSReply", userReply, toUser);
		public override void IMReceive_SMS(ReceiveIMHeader header, SMS sms) => this.Record("IMReceive_SMS", sms);
		public override void RequestKeyReply(RequestKeyReply replyCode) => this.Record("RequestKeyReply", replyCode);
		public override void RequestAgentReply(RequestAgentReply replyCode, uint sessionId, byte[] redirectIp, uint redirectPort, string message) => this.Record("RequestAgentReply", replyCode, sessionId);
		/// <summary>
		/// Data comes first so that Take&lt;byte[]&gt; yields the transferred bytes; tests skip it
		/// to compare file name, session and length.
		/// </summary>
		public override void TransferReply(uint sessiionId, string fileName, byte[] fileNameMD5, byte[] data, uint imageLength, byte[] md5) => this.Record("TransferReply", data, fileName, sessiionId, imageLength);
	}
}
