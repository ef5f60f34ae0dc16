/*
 * Runs a console login client. Main reads host, port, uin, password and transport from the
 * arguments, starts a NetworkLayerAdapt with this client as the receiver of its callbacks, and
 * then blocks on done for up to 30 seconds. The overrides print each reply. A refused password, a
 * login error, a socket error and GotAllFriendOnline set done and end the wait. Exit code 0 means
 * done was set, 1 means a timeout, and 2 means too few arguments.
 */
using System;
using System.Threading;

using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Bean;
using Jallevex.QQ.QQCore.Network.Packet;

namespace Login
{
	/// <summary>
	/// Logs in, prints what the server tells, and stops once the online friends are in or the
	/// login failed. Usage: Login.exe HOST PORT NUMBER PASSWORD [tcp]
	/// </summary>
	public class Program : OverredAdapter
	{
		/// <summary>
		/// Starts unsignalled. The callbacks that end the run set it, and Main waits on it.
		/// </summary>
		private readonly ManualResetEvent done = new ManualResetEvent(false);

		public Program(uint uin, string password, bool udp) : base(uin, password, udp)
		{
		}

		public static int Main(string[] args)
		{
			if (args.Length < 4)
			{
				Console.WriteLine("usage: Login.exe HOST PORT NUMBER PASSWORD [tcp]");
				return 2;
			}
			// udp is true unless a fifth argument is exactly "tcp". For example, "Login.exe h 8000
			// 123 pw tcp" gives udp false. uint.Parse and int.Parse throw on malformed numbers.
			Program client = new Program(uint.Parse(args[2]), args[3], !(args.Length > 4 && args[4] == "tcp"));
			NetworkLayerAdapt adapter = new NetworkLayerAdapt(client.User, client);
			adapter.Start(args[0], int.Parse(args[1]));
			// WaitOne returns false if 30000 ms pass with no signal. Stop runs in both cases.
			bool finished = client.done.WaitOne(30000);
			adapter.Stop();
			if (!finished)
				Console.WriteLine("no answer from the server.");
			// A refused or failed login also returns 0, because those callbacks set done too.
			return finished ? 0 : 1;
		}

		/// <summary>
		/// This callback does not set done, so the run goes on until the online friends arrive or
		/// an error occurs.
		/// </summary>
		public override void LoginReply_Ok()
		{
			Console.WriteLine("login ok");
		}

		public override void LoginReply_PasswordError(string errorMessage)
		{
			Console.WriteLine("login refused: " + errorMessage);
			this.done.Set();
		}

		public override void LoginReply_Error()
		{
			Console.WriteLine("login failed");
			this.done.Set();
		}

		public override void LoginReply_BeginRedirect(byte[] redirectIp, int redirectPort)
		{
			// The first four bytes are printed as a dotted address, so an array shorter than four
			// throws here.
			Console.WriteLine("redirected to {0}.{1}.{2}.{3}:{4}", redirectIp[0], redirectIp[1], redirectIp[2], redirectIp[3], redirectPort);
		}

		public override void GetFriendListReply(FriendListPosition position, QQFriend[] friends)
		{
			foreach (QQFriend friend in friends)
				Console.WriteLine("friend {0} {1}", friend.Uin, friend.Nick);
		}

		public override void GetUserInfoReply(ContactInfo contactInfo)
		{
			// The base handler runs before the print, and the print reads Cache.SelfInfo rather
			// than contactInfo.
			base.GetUserInfoReply(contactInfo);
			Console.WriteLine("own info: {0} {1}", this.Cache.SelfInfo.Uin, this.Cache.SelfInfo.Nick);
		}

		public override void ChangeStatusReply(ChangeStatusReply replyCode)
		{
			Console.WriteLine("status: " + replyCode);
		}

		public override void GetFriendOnlineReply(FriendOnlinePosition position, FriendOnlineEntry[] onlineFriends)
		{
			foreach (FriendOnlineEntry entry in onlineFriends)
				Console.WriteLine("online {0} {1}", entry.Status.Uin, entry.Status.Status);
		}

		public override void GotAllFriendOnline()
		{
			// This is the only signal on the success path.
			this.done.Set();
		}

		public override void IMReceive_Normal0(ReceiveIMHeader header, NormalIMHeader normalHeader, NormalIM normalIM)
		{
			Console.WriteLine("message from {0}: {1}", header.Sender, normalIM.Message);
		}

		public override void IMReceive_SystemMessage(ReceiveIMHeader header, SystemMsg type, string systemMessage)
		{
			Console.WriteLine("system: " + systemMessage);
		}

		public override void SocketError(object sender, Exception ex)
		{
			Console.WriteLine("socket error: " + ex.Message);
			this.done.Set();
		}

		public override void PacketParserFail(object sender, PacketParseException e)
		{
			Console.WriteLine("unreadable packet: " + e.Message);
		}
	}
}
