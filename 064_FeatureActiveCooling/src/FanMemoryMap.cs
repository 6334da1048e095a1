using System;

/// <summary>
/// The memory banks of the fan. Their numbers stand in no file, so reading one ends the job with
/// a NotSupportedException naming it.
/// </summary>
internal static class Banks
{
    public static ushort ACTIVE_COOLING => throw new NotSupportedException("Banks.ACTIVE_COOLING");

    public static ushort PCBA => throw new NotSupportedException("Banks.PCBA");
}

/// <summary>
/// Addresses of the fan values in those banks; as with the banks, no file holds their numbers.
/// </summary>
internal static class PCBA_Addrs
{
    public static byte FAN_TEMP => throw new NotSupportedException("PCBA_Addrs.FAN_TEMP");

    public static byte FRAM_FAN_TEMP => throw new NotSupportedException("PCBA_Addrs.FRAM_FAN_TEMP");

    public static byte EEPROM_FAN_LEVEL => throw new NotSupportedException("PCBA_Addrs.EEPROM_FAN_LEVEL");

    public static byte PCBA_FAN_LEVEL => throw new NotSupportedException("PCBA_Addrs.PCBA_FAN_LEVEL");

    public static byte FRAM_FAN_LEVEL => throw new NotSupportedException("PCBA_Addrs.FRAM_FAN_LEVEL");
}

/// <summary>
/// Access sizes of the fan values and the byte positions of a two-byte value, most significant
/// byte first.
/// </summary>
internal enum MemoryConstants : byte
{
    SINGLE_BYTE_ACCESS = 1,
    TWO_BYTES_ACCESS = 2,
    DATA_ARRAY_LOW_BYTE_LOCATION = 0,
    DATA_ARRAY_HIGH_BYTE_LOCATION = 1
}
