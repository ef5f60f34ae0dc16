namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
	using Jallevex.QQ.QQCore.Bean;

	/// <summary>
	/// Base of the cluster commands. Body: SubCommand byte, then what the sub-command carries.
	/// </summary>
	public abstract class ClusterCommandPacket : BasicOutPacket
	{
		public const byte UNDERLINE = 0x80;
		public static readonly byte[] SIMSUN = Util.GetBytes("宋体");

		private ClusterCommand subCommand;
		protected internal ClusterId clusterId;

		public ClusterCommand SubCommand
		{
			get { return this.subCommand; }
		}

		public ClusterId ClusterId
		{
			get { return this.clusterId; }
			set { this.clusterId = value; }
		}

		protected ClusterCommandPacket(QQUser user, ClusterCommand subCommand) : base(Command.ClusterCommand, true, user)
		{
			this.subCommand = subCommand;
		}

		protected ClusterCommandPacket(ByteBuffer buf, int length, QQUser user, ClusterCommand subCommand) : base(buf, length, user)
		{
			this.subCommand = subCommand;
		}

		/// <summary>
		/// Reads a client's cluster command as the class its sub-command names: the packet is read
		/// once to learn the sub-command from the first body byte, then again when that is not
		/// ExitCluster.
		/// </summary>
		public static OutPacket Parse(ByteBuffer buf, int length, QQUser user)
		{
			int start = buf.Offset;
			ClusterExitPacket exit = new ClusterExitPacket(buf, length, user);
			ClusterCommand subCommand = (ClusterCommand)exit.Body[0];
			buf.Offset = start;
			switch (subCommand)
			{
				case ClusterCommand.ExitCluster:
					return exit;
				case ClusterCommand.CreateTempCluster:
					return new ClusterCreateTempClusterPacket(buf, length, user);
				case ClusterCommand.SendIM:
				case ClusterCommand.SendTempClusterIM:
					return new ClusterSendIMPacket(buf, length, user, subCommand);
				default:
					return new UnknownOutPacket(buf, length, user);
			}
		}
	}
}
