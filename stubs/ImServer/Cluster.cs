// Part of the stand-in for the IM server, which cannot be had.
using System.Collections.Generic;
using Jallevex.QQ.QQCore;

namespace ImServer
{
	/// <summary>
	/// A temporary cluster: its server-chosen id, type, parent and members.
	/// </summary>
	public class Cluster
	{
		public uint Id;
		public ClusterType Type;
		public uint Parent;
		public string Name;
		public uint Creator;
		public List<uint> Members = new List<uint>();
	}
}
