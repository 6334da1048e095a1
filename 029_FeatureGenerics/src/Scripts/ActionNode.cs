/*
 * Key built from a feature name, a read/write status and a network node, all fixed at
 * construction. It has value equality over all three, so it can be compared with, or looked up in,
 * hashed collections.
 */
using NetworkLayout;
using CommLayerInterface;

namespace FeatureGenerics.Scripts
{
    internal class ActionNode
    {
        private readonly string _featureName;

        private readonly ReadWriteStatus _readStatus;

        private readonly NetworkNode _node;

        public ActionNode(string featureName, ReadWriteStatus readWriteStatus, NetworkNode node)
        {
            _featureName = featureName;
            _readStatus = readWriteStatus;
            _node = node;
        }

        internal string FeatureName => _featureName;

        internal ReadWriteStatus ReadWriteStatus => _readStatus;

        internal NetworkNode Node => _node;

        public override bool Equals(object obj)
        {
            var featureResponseStruct = obj as ActionNode;
            if (featureResponseStruct == null)
            {
                return false;
            }

            if (FeatureName != featureResponseStruct.FeatureName || ReadWriteStatus != featureResponseStruct.ReadWriteStatus)
            {
                return false;
            }

            // Whether two nodes match is left to NetworkNode.Equals.
            return Node.Equals(featureResponseStruct.Node);
        }

        public override int GetHashCode()
        {
            // Node is left out of the hash, so equal objects still get equal hashes. Two entries
            // that differ only in their node share a hash code and are told apart by Equals.
            return FeatureName.GetHashCode() ^ ReadWriteStatus.GetHashCode();
        }
    }
}
