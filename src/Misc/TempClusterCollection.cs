/*
 * Stores ClusterInfo for temporary clusters keyed by the pair of parent cluster and temporary
 * cluster id. The public indexer and Remove build a fresh TempClusterIdentify from the two ids on
 * each call, so two separately built keys with equal ids reach the same entry.
 */
namespace Jallevex.QQ.QQCore.Misc
{
    using Bean;
    using System;
    using System.Collections;
    using System.Runtime;

    public class TempClusterCollection
    {
        private readonly Hashtable hash = new Hashtable();

        public ClusterInfo this[ClusterId parent, ClusterId clusterId]
        {
            get => (ClusterInfo) this.hash[new TempClusterIdentify(parent, clusterId)];
            set => this.hash[new TempClusterIdentify(parent, clusterId)] = value;
        }

        internal ClusterInfo this[TempClusterIdentify identify]
        {
            get => (ClusterInfo) this.hash[identify];
            set => this.hash[identify] = value;
        }

        public void Remove(ClusterId parent, ClusterId clusterId)
        {
            this.hash.Remove(new TempClusterIdentify(parent, clusterId));
        }
    }

    internal struct TempClusterIdentify
    {
        private ClusterId parent;
        private ClusterId clusterId;

        internal TempClusterIdentify(ClusterId parent, ClusterId clusterId)
        {
            this.parent = parent;
            this.clusterId = clusterId;
        }

        public override int GetHashCode()
        {
            // XOR of both ids. Pairs with the ids swapped, such as parent 5 with cluster 3 and
            // parent 3 with cluster 5, share a hash and are told apart by Equals.
            return (int) (this.parent ^ this.clusterId);
        }

        public override bool Equals(object obj)
        {
            if (obj is TempClusterIdentify)
            {
                TempClusterIdentify target = (TempClusterIdentify) obj;
                return ((this.parent == target.parent) && (this.clusterId == target.clusterId));
            }
            return base.Equals(obj);
        }
    }
}
