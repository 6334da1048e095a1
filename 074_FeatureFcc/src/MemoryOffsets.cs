using System;

/// <summary>
/// Offsets of the test-mode fields in the FCC memory bank. No file holds their numbers, so
/// reading one ends the job with a NotSupportedException naming it.
/// </summary>
internal static class MemoryOffsets
{
    public static byte FccEnableFlag => throw new NotSupportedException("MemoryOffsets.FccEnableFlag");

    public static byte FccTestId => throw new NotSupportedException("MemoryOffsets.FccTestId");

    public static byte ZigBeeChannel => throw new NotSupportedException("MemoryOffsets.ZigBeeChannel");

    public static byte TxPowerRequestOrConfiguration => throw new NotSupportedException("MemoryOffsets.TxPowerRequestOrConfiguration");

    public static byte LightLevel => throw new NotSupportedException("MemoryOffsets.LightLevel");

    public static byte FccCrc => throw new NotSupportedException("MemoryOffsets.FccCrc");
}
