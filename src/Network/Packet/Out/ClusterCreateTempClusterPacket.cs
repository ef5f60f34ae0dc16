/*
 * Builds the request to create a temporary cluster under a parent cluster. PutBody writes the
 * sub-command, the cluster type byte, the parent id, the name with a one-byte length prefix, and
 * then every member uin as four bytes.
 */
namespace Jallevex.QQ.QQCore.Network.Packet.Out
{
    using System;
    using Jallevex.QQ.QQCore.Bean;

    /// <summary>
    /// 创建临时组（解）
    /// </summary>
    public sealed class ClusterCreateTempClusterPacket : ClusterCommandPacket
    {
        private ClusterId parentClusterId;
        private string name;
        private uint[] members;
        private ClusterType type;

        public string Name
        {
            get => this.name;
            set => this.name = value;
        }

        public ClusterId ParentClusterId
        {
            get => this.parentClusterId;
            set => this.parentClusterId = value;
        }

        public uint[] Members
        {
            get => this.members;
            set => this.members = value;
        }

        public ClusterType Type
        {
            get => this.type;
            set => this.type = value;
        }

        public ClusterCreateTempClusterPacket(QQUser user) : base(user, ClusterCommand.CreateTempCluster)
        {
        }

        public ClusterCreateTempClusterPacket(ByteBuffer buf, int length, QQUser user) : base(buf, length, user, ClusterCommand.CreateTempCluster)
        {
        }

        protected internal override void PutBody(ByteBuffer buf)
        {
            buf.PutClusterCommand(this.SubCommand);
            buf.Put((byte) this.type);
            buf.PutUInt(this.parentClusterId.Id);

            byte[] name = Util.GetBytes(this.name);
            // Only the low eight bits of the byte count are written, so a 4-byte name gives the
            // prefix 0x04.
            buf.Put((byte) (name.Length & 0xff));
            buf.Put(name);

            // No member count precedes the list, so the members run to the end of the body.
            // Members must be set before sending.
            for (int i = 0; i < this.members.Length; i++)
            {
                buf.PutUInt(this.members[i]);
            }
        }
    }
}
