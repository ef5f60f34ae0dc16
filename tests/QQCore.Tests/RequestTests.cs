/*
 * Drives client requests end to end against an in-process server on a port the system chooses.
 * Three users are logged in: 10001 and 10003 over UDP, and 10002 over TCP. Each test sends a
 * packet through one client's Network and takes the callbacks that follow, from the sender and,
 * where the server pushes something, from the other Clients. This exercises both the request
 * layouts and the parsing of replies and pushes. xUnit builds a new instance for each test, so
 * each test gets its own server built from the same users file and three fresh logins.
 */
using System;
using System.Collections;
using System.Linq;
using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Bean;
using Jallevex.QQ.QQCore.Network.Packet.Out;
using Jallevex.QQ.QQCore.Network.Packet._05;
using ImServer;
using Xunit;

namespace QQCore.Tests
{
	/// <summary>
	/// Each request reaching its reply through NetworkLayerAdapt, with users logged in to the
	/// stand-in server started in-process.
	/// </summary>
	public class RequestTests : IDisposable
	{
		/// <summary>
		/// The same users file as the session tests, which supplies the nicks, friend lists and
		/// authorisation settings the assertions expect.
		/// </summary>
		private readonly Server server = new Server(SessionTests.UsersFile);
		private readonly Client alice, bob, carol;

		public RequestTests()
		{
			this.server.Start(0);
			// LoggedIn returns only after a login completes, so the three users come online one
			// after another; 10002 alone exercises the TCP path.
			this.alice = Client.LoggedIn(this.server, 10001, "alice");
			this.bob = Client.LoggedIn(this.server, 10002, "bob", false);
			this.carol = Client.LoggedIn(this.server, 10003, "carol");
		}

		public void Dispose()
		{
			// Clients are stopped before the server, so no client is still talking to a stopped
			// server.
			this.alice.Dispose();
			this.bob.Dispose();
			this.carol.Dispose();
			this.server.Stop();
		}

		private static uint[] Friends(Client client)
		{
			// Asks for the list and keeps only the uins from its reply.
			client.Network.GetFriendList();
			uint[] friends = client.Take<QQFriend[]>("GetFriendListReply").Select(f => (uint)f.Uin).ToArray();
			// Taking GotAllFriendOnline as well consumes the rest of this round, so a later
			// Friends call in the same test cannot pick up a stale entry.
			client.Take("GotAllFriendOnline");
			return friends;
		}

		[Fact]
		public void AddingAFriendWithoutAuthorisationTellsTheOther()
		{
			// 10001 needs no authorisation: 10003 gets NoAuth, 10001 gets a BeanAdded notice from
			// 10003 to itself, and 10001 is at once on 10003's list.
			this.carol.Network.Send(new AddFriendPacket(this.carol.User) { To = 10001 });
			Assert.Equal(new object[] { FriendAuth.NoAuth, 10001u }, this.carol.Take("AddFriendReply"));
			Assert.Equal(new object[] { SystemMsg.BeanAdded, 10003u, 10001u }, this.alice.Take("SystemNotify").Take(3));
			Assert.Equal(new[] { 10001u }, Friends(this.carol));

			// A uin with no account is answered with NoJoin.
			this.carol.Network.Send(new AddFriendPacket(this.carol.User) { To = 99999 });
			Assert.Equal(new object[] { FriendAuth.NoJoin, 99999u }, this.carol.Take("AddFriendReply"));
		}

		[Fact]
		public void AddingAFriendWhoNeedsAuthorisationWaitsForTheApproval()
		{
			// 10003 needs authorisation. The request only sends 10003 a notice carrying the
			// message text, and 10001's list stays at its single friend 10002.
			this.alice.Network.Send(new AddFriendPacket(this.alice.User) { To = 10003 });
			Assert.Equal(FriendAuth.NeedAuth, this.alice.Take<FriendAuth>("AddFriendReply"));
			this.alice.Network.Send(new AddFriendAuthPacket(this.alice.User) { To = 10003, Action = FriendAuthRequest.Request, Message = "may I?" });
			Assert.Equal(AddFriendAuthReply.Ok, this.alice.Take<AddFriendAuthReply>("AddFriendAuthReply"));
			Assert.Equal(new object[] { SystemMsg.AddRequest, 10001u, 10003u, "may I?" }, this.carol.Take("SystemNotify"));
			Assert.Equal(new[] { 10002u }, Friends(this.alice));

			// Approval from 10003 sends 10001 an AddApproved notice and adds 10003 to its list;
			// the list is sorted because its order is not fixed.
			this.carol.Network.Send(new AddFriendAuthPacket(this.carol.User) { To = 10001, Action = FriendAuthRequest.Approve });
			Assert.Equal(AddFriendAuthReply.Ok, this.carol.Take<AddFriendAuthReply>("AddFriendAuthReply"));
			Assert.Equal(new object[] { SystemMsg.AddApproved, 10003u, 10001u }, this.alice.Take("SystemNotify").Take(3));
			Assert.Equal(new[] { 10002u, 10003u }, Friends(this.alice).OrderBy(u => u));
		}

		[Fact]
		public void DeletingAFriendAndRemovingOneselfChangeTheLists()
		{
			// Deleting 10002 leaves 10001's list empty.
			this.alice.Network.Send(new DeleteFriendPacket(this.alice.User) { To = 10002 });
			Assert.Equal(DeleteFriendReply.Ok, this.alice.Take<DeleteFriendReply>("DeleteFriendReply"));
			Assert.Empty(Friends(this.alice));

			// RemoveSelf takes 10001 off 10002's list, which then turns out empty, so it held only
			// 10001.
			this.alice.Network.Send(new RemoveSelfPacket(this.alice.User) { RemoveFrom = 10002 });
			Assert.Equal(RemoveSelfReply.Ok, this.alice.Take<RemoveSelfReply>("RemoveSelfReply"));
			Assert.Empty(Friends(this.bob));
		}

		[Fact]
		public void UserInfoShowsWhatWasModified()
		{
			// The nick comes from the users file, before any change.
			this.alice.Network.SendGetUserInfoPacket(10002);
			ContactInfo info = this.alice.Take<ContactInfo>("GetUserInfoReply");
			Assert.Equal("Bob", info.Nick);
			info.Email = "bob@example.org";
			info.Province = "四川";

			// The info fetched by 10001 is sent back as 10002's own modification; a second query
			// shows the changed fields under 10002's uin.
			this.bob.Network.Send(new ModifyInfoPacket(this.bob.User) { ContactInfo = info });
			Assert.True(this.bob.Take<bool>("ModifyInfoReply"));
			this.alice.Network.SendGetUserInfoPacket(10002);
			info = this.alice.Take<ContactInfo>("GetUserInfoReply");
			Assert.Equal(new object[] { 10002u, "bob@example.org", "四川" }, new object[] { info.Uin, info.Email, info.Province });
		}

		[Fact]
		public void SearchesListTheUsersByPage()
		{
			// After 10003's status change, the plain search returns only Alice and Bob, in a
			// single reply marked finished.
			this.carol.Network.SendChangeStatusPacket(true);
			this.carol.Take("ChangeStatusReply");
			this.alice.Network.Send(new SearchUserPacket(this.alice.User));
			object[] reply = this.alice.Take("SearchUserReply");
			Assert.Equal(new[] { "Alice", "Bob" }, ((UserInfo[])reply[0]).Select(u => u.Nick).OrderBy(n => n));
			Assert.True((bool)reply[1]);

			// Page 0 of the advanced search returns two users and is not finished; page 1 returns
			// only Carol and is finished.
			this.alice.Network.Send(new AdvancedSearchUserPacket(this.alice.User) { Page = 0 });
			reply = this.alice.Take("AdvancedSearchUserReply");
			Assert.Equal(2, ((AdvancedUserInfo[])reply[0]).Length);
			Assert.Equal(new object[] { 0, false }, reply.Skip(1));
			this.alice.Network.Send(new AdvancedSearchUserPacket(this.alice.User) { Page = 1 });
			reply = this.alice.Take("AdvancedSearchUserReply");
			Assert.Equal("Carol", ((AdvancedUserInfo[])reply[0]).Single().Nick);
			Assert.Equal(new object[] { 1, true }, reply.Skip(1));
		}

		[Fact]
		public void UploadedGroupingAndGroupNamesComeBack()
		{
			// Group 0 gets no friends and group 1 gets 10002, which the grouping download later
			// reports as group 1.
			this.alice.Network.Send(new UploadFriendGroupingPacket(this.alice.User) { Friends = new[] { new uint[0], new uint[] { 10002 } } });
			Assert.Equal(UploadFriendGroupingReply.Ok, this.alice.Take<UploadFriendGroupingReply>("UploadFriendGroupingReply"));
			this.alice.Network.Send(new GroupingNamesOpPacket(this.alice.User) { SubCommand = GroupingSubCommand.UploadGrouping, GroupNames = new ArrayList { "同学", "Work" } });
			// Uploading names is answered with an empty name list, followed by GroupNamesSent.
			Assert.Empty(this.alice.Take<ArrayList>("GroupingNamesOpReply"));
			this.alice.Take("GroupNamesSent");

			// Fetching the friend list also returns the uploaded group names and the grouping,
			// which are taken from the same round.
			this.alice.Network.GetFriendList();
			Assert.Equal(new ArrayList { "同学", "Work" }, this.alice.Take<ArrayList>("GroupingNamesOpReply"));
			DownloadFriendEntry entry = this.alice.Take<DownloadFriendEntry[]>("DownloadFriendGroupingReply").Single();
			Assert.Equal(new object[] { 10002u, 1 }, new object[] { (uint)entry.Uin, entry.Group });
		}

		[Fact]
		public void RemarksAreUploadedDownloadedAndRemoved()
		{
			// The same remark is uploaded for 10002 and 10003, and each upload is answered Ok for
			// the Upload subcommand.
			FriendRemark remark = new FriendRemark { Name = "Bobby", Mobile = "13800000000", Note = "同事" };
			foreach (uint uin in new uint[] { 10002, 10003 })
			{
				this.alice.Network.Send(new FriendCommentCommandPacket(this.alice.User) { SubCommand = FriendCommentCommand.Upload, Uin = uin, Remark = remark });
				Assert.Equal(new object[] { FriendCommentCommand.Upload, FriendCommentCommandReply.Ok }, this.alice.Take("FriendCommentCommandReply"));
			}
			this.alice.Network.Send(new FriendCommentCommandPacket(this.alice.User) { SubCommand = FriendCommentCommand.Download, Uin = 10002 });
			object[] download = this.alice.Take("FriendCommentCommandReply_Download");
			Assert.Equal(new object[] { "Bobby", "13800000000", "同事", true, 10002u }, new[] { ((FriendRemark)download[0]).Name, ((FriendRemark)download[0]).Mobile, ((FriendRemark)download[0]).Note, download[1], download[2] });

			// The batch download is indexed by uin, and false for its second argument means no
			// more remarks follow.
			this.alice.Network.Send(new FriendCommentCommandPacket(this.alice.User) { SubCommand = FriendCommentCommand.BatchDownload });
			object[] batch = this.alice.Take("FriendCommentCommandReply_BatchDownload");
			Assert.Equal("Bobby", ((FriendRemarkCollection)batch[0])[10003].Name);
			Assert.False((bool)batch[1]);

			// After Remove, downloading 10002's remark reports that it has none.
			this.alice.Network.Send(new FriendCommentCommandPacket(this.alice.User) { SubCommand = FriendCommentCommand.Remove, Uin = 10002 });
			Assert.Equal(new object[] { FriendCommentCommand.Remove, FriendCommentCommandReply.Ok }, this.alice.Take("FriendCommentCommandReply"));
			this.alice.Network.Send(new FriendCommentCommandPacket(this.alice.User) { SubCommand = FriendCommentCommand.Download, Uin = 10002 });
			Assert.False((bool)this.alice.Take("FriendCommentCommandReply_Download")[1]);
		}

		[Fact]
		public void ATemporaryClusterCarriesMessagesToItsOtherMembers()
		{
			// Creating a temporary discussion group with 10002 and 10003 notifies both members
			// with the cluster's id and the creator 10001.
			this.alice.Network.Send(new ClusterCreateTempClusterPacket(this.alice.User) { Name = "讨论", Type = ClusterType.DiscusstionGroup, Members = new uint[] { 10002, 10003 } });
			ClusterId id = this.alice.Take<ClusterId>("ClusterCommandReply_CreateTempCluster");
			Assert.Equal(new object[] { id.Id, 10001u }, this.bob.Take("IMReceive_ClusterNotify"));
			this.carol.Take("IMReceive_ClusterNotify");

			// Bold and size are set on the packet but no font name, yet members read the font name
			// 宋体.
			this.alice.Network.Send(new ClusterSendIMPacket(this.alice.User) { ClusterId = id, Message = "大家好", Bold = true, FontSize = 12 });
			Assert.Equal(id, this.alice.Take<ClusterId>("ClusterCommandReply_SendIM"));
			ClusterIM im = this.bob.Take<ClusterIM>("IMReceive_ClusterIM0");
			Assert.Equal(new object[] { "大家好", 10001u, true, 12, "宋体" }, new object[] { im.Message, im.Sender, im.Bold, im.FontSize, im.FontName });
			Assert.Equal("大家好", this.carol.Take<ClusterIM>("IMReceive_ClusterIM0").Message);
			// The sender gets its reply but not its own message back.
			Assert.False(this.alice.Seen("IMReceive_ClusterIM0"));

			// The SendTempClusterIM form from 10002 reaches 10001 through IMReceive_TempClusterIM,
			// not IMReceive_ClusterIM0.
			this.bob.Network.Send(new ClusterSendIMPacket(this.bob.User, ClusterCommand.SendTempClusterIM) { ClusterId = id, Message = "ok" });
			Assert.Equal(id, this.bob.Take<ClusterId>("ClusterCommandReply_SendTempClusterIM"));
			Assert.Equal("ok", this.alice.Take<ClusterIM>("IMReceive_TempClusterIM").Message);

			this.carol.Network.Send(new ClusterExitPacket(this.carol.User) { ClusterId = id });
			Assert.Equal(id, this.carol.Take<ClusterId>("ClusterCommandReply_ExitCluster"));
			// After leaving, 10003 can no longer send to the cluster and gets a non-empty error
			// instead.
			this.carol.Network.Send(new ClusterSendIMPacket(this.carol.User) { ClusterId = id, Message = "?" });
			Assert.NotEmpty(this.carol.Take<string>("ClusterCommandReply_Error"));
			// Leaving an id with no cluster gives an error whose text contains that id.
			this.carol.Network.Send(new ClusterExitPacket(this.carol.User) { ClusterId = id.Id + 1000 });
			Assert.Contains((id.Id + 1000).ToString(), this.carol.Take<string>("ClusterCommandReply_Error"));
		}

		[Fact]
		public void AnSmsReachesTheOnlineUser()
		{
			// An SMS to the online user 10002 is answered Ok with toUser true; the receiver sees
			// the sender's uin, nick and text.
			this.alice.Network.Send(new SendSMSPacket(this.alice.User) { Receiver = 10002, Message = "短信" });
			Assert.Equal(new object[] { SMSReply.Ok, true }, this.alice.Take("SendSMSReply"));
			SMS sms = this.bob.Take<SMS>("IMReceive_SMS");
			Assert.Equal(new object[] { 10001u, "Alice", "短信" }, new object[] { (uint)sms.Sender, sms.SenderName, sms.Message });
		}

		[Fact]
		public void TheFileAgentKeyOpensAnAgentSessionAndATransfer()
		{
			// The key is captured before the request, so the assertion can show that the reply
			// replaced it with a new 16-byte key.
			byte[] key = this.alice.User.FileAgentKey;
			this.alice.Network.Send(new RequestKeyPacket(this.alice.User) { Request = Request.FileAgentKey });
			Assert.Equal(RequestKeyReply.Ok, this.alice.Take<RequestKeyReply>("RequestKeyReply"));
			Assert.NotEqual(key, this.alice.User.FileAgentKey);
			Assert.Equal(16, this.alice.User.FileAgentKey.Length);

			byte[] image = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
			byte[] md5 = Util.DoMD5(image);
			// The agent request carries the image's length, MD5 and file name; its reply's session
			// id is used by every transfer below.
			this.alice.Network.Send(new RequestAgentPacket(this.alice.User) { ImageLength = 300, Md5 = md5, FileName = "a.gif" });
			object[] agent = this.alice.Take("RequestAgentReply");
			Assert.Equal(RequestAgentReply.Ok, agent[0]);
			uint session = (uint)agent[1];

			// The header transfer, built with both flags false, is answered with file name,
			// session and length; Skip(1) drops the data argument.
			this.alice.Network.Send(new TransferPacket(this.alice.User, false, false) { SessionId = session, Md5 = md5, FileName = "a.gif", ImageLength = 300 });
			Assert.Equal(new object[] { "a.gif", session, 300u }, this.alice.Take("TransferReply").Skip(1));
			// Two data fragments of 200 and 100 bytes are sent, the second built with both flags
			// true; the last TransferReply carries all 300 bytes in order.
			this.alice.Network.Send(new TransferPacket(this.alice.User, true, false) { SessionId = session, Fragment = image.Take(200).ToArray() });
			this.alice.Network.Send(new TransferPacket(this.alice.User, true, true) { SessionId = session, Fragment = image.Skip(200).ToArray() });
			Assert.Equal(image, this.alice.Take<byte[]>("TransferReply"));
		}
	}
}
