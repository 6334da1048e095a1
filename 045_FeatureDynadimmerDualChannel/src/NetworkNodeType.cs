using System;
using NetworkLayout;

/// <summary>
/// Node types the data handler compares a node's type with. No file of the program says which type
/// a multi-channel dynadimmer node has, so reading it throws, naming it.
/// </summary>
internal static class NetworkNodeType
{
	internal static ProtocolType DynadimmerMultiChannel => throw new NotSupportedException("NetworkNodeType.DynadimmerMultiChannel");
}
