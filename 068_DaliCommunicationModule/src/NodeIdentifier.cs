using DaliCommunicationModule;
using NetworkLayout;

/// <summary>
/// Names a container device (one device holding several units). It carries the same family,
/// subtype and version bytes in memory bank 0 as a control gear, so it is read the same way.
/// </summary>
internal static class NodeIdentifier
{
    internal static void Identify(DeviceNode node, IDaliCommunicationModule comm)
    {
        NodeInfoProbe.ProbeNode(node, comm);
    }
}
