// Part of the stand-in for the IM server, which cannot be had.
using System;
using System.Threading;

namespace ImServer
{
	/// <summary>
	/// mono ImServer.exe PORT USERS-FILE [--redirect PORT2]: serves on 127.0.0.1:PORT over UDP
	/// and TCP until killed.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port;
			int redirect = 0;
			bool ok = args.Length >= 2 && int.TryParse(args[0], out port);
			if (args.Length == 4)
				ok = ok && args[2] == "--redirect" && int.TryParse(args[3], out redirect);
			else if (args.Length != 2)
				ok = false;
			if (!ok)
			{
				Console.Error.WriteLine("usage: mono ImServer.exe PORT USERS-FILE [--redirect PORT2]");
				return 2;
			}
			Server server = new Server(args[1]);
			server.RedirectPort = redirect;
			server.Start(int.Parse(args[0]));
			Console.WriteLine("listening on 127.0.0.1:{0} (udp and tcp){1}", server.Port,
				redirect == 0 ? "" : ", redirecting logins to 127.0.0.1:" + redirect);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
