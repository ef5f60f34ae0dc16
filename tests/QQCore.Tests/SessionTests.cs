/*
 * Exercises the client library end to end against a Server running in the same process. Each test
 * builds Client objects, starts their Network against the server's port, and asserts on the named
 * events each client reports, taken in the order the test expects them. Take returns an event's
 * arguments as an object array, or a typed value through Take<T>, and Seen reports whether an
 * event has occurred. xUnit creates a new instance for every test, so each test gets its own
 * server, started in the constructor and stopped in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Bean;
using Jallevex.QQ.QQCore.Misc;
using Jallevex.QQ.QQCore.Network;
using Jallevex.QQ.QQCore.Network.Packet.Out;
using ImServer;
using Xunit;

namespace QQCore.Tests
{
	/// <summary>
	/// Logging in and keeping a session, against the stand-in server started in-process.
	/// </summary>
	public class SessionTests : IDisposable
	{
		public static readonly string UsersFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.txt");

		private readonly Server server = new Server(UsersFile);

		public SessionTests()
		{
			// Starting on port 0 and reading server.Port afterwards keeps the tests from depending
			// on a fixed port.
			this.server.Start(0);
		}

		public void Dispose()
		{
			this.server.Stop();
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void LogsInAndLoadsFriendsOwnInfoAndStatus(bool udp)
		{
			using (Client client = new Client(10001, "alice", udp))
			{
				// The events below follow a full login in order: reply, adapter ready, friend
				// list, groups, online friends, own info, then status.
				client.Network.Start("127.0.0.1", this.server.Port);
				client.Take("LoginReply_Ok");
				client.Take("AdapterReady");
				Assert.Equal(10002u, (uint)client.Take<QQFriend[]>("GetFriendListReply").Single().Uin);
				client.Take("GotAllFriendList");
				client.Take("GroupNamesGot");
				client.Take("GotAllFriendGrouping");
				client.Take("GotAllFriendOnline");
				Assert.Equal("Alice", client.Take<ContactInfo>("GetUserInfoReply").Nick);
				Assert.Equal(10001u, client.Cache.SelfInfo.Uin);
				Assert.Equal(ChangeStatusReply.Ok, client.Take<ChangeStatusReply>("ChangeStatusReply"));
			}
		}

		[Fact]
		public void AWrongPasswordGetsTheServersMessage()
		{
			using (Client client = new Client(10001, "bob", true))
			{
				client.Network.Start("127.0.0.1", this.server.Port);
				Assert.Equal("wrong password", client.Take<string>("LoginReply_PasswordError"));
				Assert.False(client.Seen("LoginReply_Ok"));
			}
		}

		[Fact]
		public void ARedirectMovesTheLoginToTheSecondServer()
		{
			// A second server whose RedirectPort points at the main one, so a login sent here is
			// expected to be moved to this.server.
			Server first = new Server(UsersFile);
			first.RedirectPort = this.server.Port;
			first.Start(0);
			try
			{
				using (Client client = new Client(10002, "bob", true))
				{
					client.Network.Start("127.0.0.1", first.Port);
					object[] redirect = client.Take("LoginReply_BeginRedirect");
					// The redirect carries the address as four bytes and the port of the server to
					// move to.
					Assert.Equal(new byte[] { 127, 0, 0, 1 }, redirect[0]);
					Assert.Equal(this.server.Port, redirect[1]);
					client.Take("LoginReply_Ok");
					client.Take("GotAllFriendOnline");
				}
			}
			finally
			{
				first.Stop();
			}
		}

		[Fact]
		public void KeepAliveAnswersWithThisClientsAddress()
		{
			using (Client alice = Client.LoggedIn(this.server, 10001, "alice"))
			using (Client bob = Client.LoggedIn(this.server, 10002, "bob", false))
			{
				alice.Network.Send(new KeepAlivePacket(alice.User));
				bob.Network.Send(new KeepAlivePacket(bob.User));
				object[] one = alice.Take("KeepAliveReply"), two = bob.Take("KeepAliveReply");
				Assert.Equal("127.0.0.1", one[0]);
				Assert.NotEqual(one[1], two[1]);
				Assert.Equal(2u, one[2]);
			}
		}

		[Fact]
		public void ALongMessageArrivesWholeAfterBeingSplit()
		{
			using (Client alice = Client.LoggedIn(this.server, 10001, "alice"))
			using (Client bob = Client.LoggedIn(this.server, 10002, "bob", false))
			{
				// Builds 120 letters cycling a to z; ToSubTexts splits them into the 3 parts
				// asserted below.
				string text = string.Concat(Enumerable.Range(0, 120).Select(i => (char)('a' + i % 26)));
				string[] parts = UpperLayerAdapterBase.ToSubTexts(text);
				for (int i = 0; i < parts.Length; i++)
				{
					SendIMPacket packet = new SendIMPacket(alice.User);
					packet.Receiver = 10002;
					packet.Message = parts[i];
					// Every part shares message id 77 and carries the part count and its index,
					// which is how the receiver joins them into one message.
					packet.MessageId = new MessageId(77);
					packet.Fragments = new Fragments(parts.Length, i);
					alice.Network.Send(packet);
					Assert.Equal(SendIMReply.Ok, alice.Take<SendIMReply>("SendIMReply"));
				}
				object[] received = bob.Take("IMReceive_Normal0");
				Assert.Equal(text, ((NormalIM)received[0]).Message);
				Assert.Equal(10001u, ((ReceiveIMHeader)received[1]).Sender);
				Assert.Equal(3, parts.Length);
				// A second delivery of the same event would mean a fragment had been passed on
				// separately.
				Assert.False(bob.Seen("IMReceive_Normal0"));
			}
		}

		[Fact]
		public void AStatusChangeReachesTheOnlineFriend()
		{
			using (Client alice = Client.LoggedIn(this.server, 10001, "alice"))
			using (Client bob = Client.LoggedIn(this.server, 10002, "bob"))
			{
				ChangeStatusPacket away = new ChangeStatusPacket(bob.User);
				away.Status = Status.Away;
				bob.Network.Send(away);
				object[] change;
				// Skips any earlier status changes, such as those from logging in, until the Away
				// change arrives.
				do
					change = alice.Take("FriendStatusChange");
				while (((FriendStatus)change[0]).Status != Status.Away);
				Assert.Equal(10002u, (uint)((FriendStatus)change[0]).Uin);
				Assert.Equal(10001u, change[1]);
			}
		}

		[Fact]
		public void ASecondLoginEndsTheFirstAndStopLogsOut()
		{
			using (Client bob = Client.LoggedIn(this.server, 10002, "bob"))
			using (Client first = Client.LoggedIn(this.server, 10001, "alice", false))
			using (Client second = Client.LoggedIn(this.server, 10001, "alice"))
			{
				// Logging in again with the same uin sends the first session a system message and
				// then a SocketError holding NotConnectedException.
				Assert.NotEmpty(first.Take<string>("IMReceive_SystemMessage"));
				Assert.IsType<NotConnectedException>(first.Take("SocketError")[0]);
				// Stopping the network logs the second session out, which bob sees as alice going
				// Offline.
				second.Network.Stop();
				object[] change;
				do
					change = bob.Take("FriendStatusChange");
				while (((FriendStatus)change[0]).Status != Status.Offline);
			}
		}
	}
}
