using System;
using NetworkLayout;

/// <summary>
/// Node kinds the demo level checks the write node against. A network node's Type is its
/// protocol, and no kind of node (base unit, single device) stands in the tree, so asking for one
/// ends the job with an exception naming it.
/// </summary>
internal static class NetworkNodeType
{
	internal static ProtocolType BaseUnit => throw new NotSupportedException("NetworkNodeType.BaseUnit");
}

/// <summary>
/// See <see cref="NetworkNodeType"/>.
/// </summary>
internal static class NodeType
{
	internal static ProtocolType Device => throw new NotSupportedException("NodeType.Device");
}
