// Part of the stand-in for the IM server, which cannot be had.
using System.Collections.Generic;
using Jallevex.QQ.QQCore;
using Jallevex.QQ.QQCore.Network.Packet;

namespace ImServer
{
	/// <summary>
	/// Temporary clusters: create, send a message to, exit. Every reply starts with the
	/// sub-command and a reply code; a code other than Ok is followed by a message.
	/// </summary>
	public partial class Server
	{
		private readonly Dictionary<uint, Cluster> clusters = new Dictionary<uint, Cluster>();
		private uint lastClusterId;
		private ushort lastClusterMessageId;

		/// <summary>
		/// The sub-command is the first byte of the body; others than these get no answer.
		/// </summary>
		private void ClusterOp(Connection c, OutPacket p)
		{
			ByteBuffer req = ByteBuffer.Wrap(p.Body);
			ClusterCommand subCommand = (ClusterCommand)req.Get();
			switch (subCommand)
			{
				case ClusterCommand.CreateTempCluster:
					this.CreateTempCluster(c, p, req);
					break;
				case ClusterCommand.SendIM:
				case ClusterCommand.SendTempClusterIM:
					this.ClusterSendIM(c, p, req, subCommand);
					break;
				case ClusterCommand.ExitCluster:
					this.ExitCluster(c, p, req);
					break;
			}
		}

		private static ByteBuffer ClusterReply(ClusterCommand subCommand, ClusterCommandReply code)
		{
			ByteBuffer buf = NewBody();
			buf.Put((byte)subCommand);
			buf.Put((byte)code);
			return buf;
		}

		/// <summary>
		/// The cluster the sender belongs to, or null after answering NoSuchCluster or NotMember.
		/// </summary>
		private Cluster MemberOf(Connection c, OutPacket p, ClusterCommand subCommand, uint id)
		{
			Cluster cluster;
			ByteBuffer buf;
			if (!this.clusters.TryGetValue(id, out cluster))
				buf = ClusterReply(subCommand, ClusterCommandReply.NoSuchCluster);
			else if (!cluster.Members.Contains(c.Account.Uin))
				buf = ClusterReply(subCommand, ClusterCommandReply.NotMember);
			else
				return cluster;
			buf.Put(Util.GetBytes(cluster == null ? "no cluster " + id : c.Account.Uin + " is not a member of cluster " + id));
			this.Reply(c, p, buf);
			return null;
		}

		/// <summary>
		/// Request: type, parent id, name lstr, member uins to end. Reply: type, parent, the new
		/// id. Every other online member gets AddedToCluster: id, type, creator.
		/// </summary>
		private void CreateTempCluster(Connection c, OutPacket p, ByteBuffer req)
		{
			Cluster cluster = new Cluster();
			cluster.Id = ++this.lastClusterId;
			cluster.Type = (ClusterType)req.Get();
			cluster.Parent = req.GetUInt();
			cluster.Name = Util.GetString(req, (int)req.Get());
			cluster.Creator = c.Account.Uin;
			cluster.Members.Add(cluster.Creator);
			while (req.Size >= 4)
			{
				uint member = req.GetUInt();
				if (!cluster.Members.Contains(member))
					cluster.Members.Add(member);
			}
			this.clusters[cluster.Id] = cluster;

			ByteBuffer buf = ClusterReply(ClusterCommand.CreateTempCluster, ClusterCommandReply.Ok);
			buf.Put((byte)cluster.Type);
			buf.PutUInt(cluster.Parent);
			buf.PutUInt(cluster.Id);
			this.Reply(c, p, buf);

			foreach (uint uin in cluster.Members)
			{
				Account member = this.Find(uin);
				if (uin == cluster.Creator || member == null || !member.Online)
					continue;
				ByteBuffer im = NewBody();
				this.PutIMHeader(im, cluster.Creator, uin, c, RecvIM.AddedToCluster);
				im.PutUInt(cluster.Id);
				im.Put((byte)cluster.Type);
				im.PutUInt(cluster.Creator);
				this.Push(member.Session, Command.RecvIM, im);
			}
		}

		/// <summary>
		/// Request: cluster id, then the message from its length field on. Reply: SendIM the id,
		/// SendTempClusterIM type, parent and id. Every other online member gets a ClusterIM:
		/// type, parent, id, sender, 1 fragment, sequence 0, a message id, then the request body
		/// from its length field on.
		/// </summary>
		private void ClusterSendIM(Connection c, OutPacket p, ByteBuffer req, ClusterCommand subCommand)
		{
			Cluster cluster = this.MemberOf(c, p, subCommand, req.GetUInt());
			if (cluster == null)
				return;
			byte[] message = new byte[req.Size];
			req.Get(message);

			ByteBuffer buf = ClusterReply(subCommand, ClusterCommandReply.Ok);
			if (subCommand == ClusterCommand.SendTempClusterIM)
			{
				buf.Put((byte)cluster.Type);
				buf.PutUInt(cluster.Parent);
			}
			buf.PutUInt(cluster.Id);
			this.Reply(c, p, buf);

			ushort messageId = ++this.lastClusterMessageId;
			RecvIM type = subCommand == ClusterCommand.SendIM ? RecvIM.ClusterIM : RecvIM.TempClusterIM;
			foreach (uint uin in cluster.Members)
			{
				Account member = this.Find(uin);
				if (uin == c.Account.Uin || member == null || !member.Online)
					continue;
				ByteBuffer im = NewBody();
				this.PutIMHeader(im, c.Account.Uin, uin, c, type);
				im.Put((byte)cluster.Type);
				im.PutUInt(cluster.Parent);
				im.PutUInt(cluster.Id);
				im.PutUInt(c.Account.Uin);
				im.Put(1);
				im.Put(0);
				im.PutUShort(messageId);
				im.Put(message);
				this.Push(member.Session, Command.RecvIM, im);
			}
		}

		/// <summary>
		/// Request: cluster id. The sender leaves it; the last one out removes it. Reply: the id.
		/// </summary>
		private void ExitCluster(Connection c, OutPacket p, ByteBuffer req)
		{
			Cluster cluster = this.MemberOf(c, p, ClusterCommand.ExitCluster, req.GetUInt());
			if (cluster == null)
				return;
			cluster.Members.Remove(c.Account.Uin);
			if (cluster.Members.Count == 0)
				this.clusters.Remove(cluster.Id);
			ByteBuffer buf = ClusterReply(ClusterCommand.ExitCluster, ClusterCommandReply.Ok);
			buf.PutUInt(cluster.Id);
			this.Reply(c, p, buf);
		}
	}
}
