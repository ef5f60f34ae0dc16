// Part of the stand-in for the IM server, which cannot be had.
using System.IO;

namespace ImServer
{
	/// <summary>
	/// One file-agent upload: what the agent request announced, the header's file name once it
	/// came, and the data fragments received so far.
	/// </summary>
	public class AgentSession
	{
		public uint Id;
		public uint Uin;
		public uint ImageLength;
		public byte[] Md5;
		public byte[] NameMd5;
		public string FileName;
		public bool HeaderSeen;
		public MemoryStream Data = new MemoryStream();
	}
}
