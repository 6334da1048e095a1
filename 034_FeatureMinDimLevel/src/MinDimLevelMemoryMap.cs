using System;

/// <summary>
/// Where the minimum dim level lives on the device. No file of the program holds the number of its
/// memory bank or the addresses of its bytes, so reading one throws, naming it.
/// </summary>
internal static class MinDimLevelMemoryMap
{
    internal static ushort Bank => throw new NotSupportedException("MinDimLevelMemoryMap.Bank");

    internal static byte EnabledAddress => throw new NotSupportedException("MinDimLevelMemoryMap.EnabledAddress");

    internal static byte ValueAddress => throw new NotSupportedException("MinDimLevelMemoryMap.ValueAddress");

    internal static byte PhysicalMinDimLevelAddress => throw new NotSupportedException("MinDimLevelMemoryMap.PhysicalMinDimLevelAddress");
}
