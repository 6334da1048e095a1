using NetworkLayout;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Identifies a data container field read from a node. Being a struct, two keys are equal
    /// when the node is the same object and the container and field names are equal.
    /// </summary>
    internal struct DcDataKey
    {
        public NetworkNode Node { get; set; }

        public string DataContainer { get; set; }

        public string Field { get; set; }
    }
}
