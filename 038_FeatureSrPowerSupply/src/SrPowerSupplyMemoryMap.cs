/// <summary>
/// Where the power supply settings live on the device. No file of the program holds the number of
/// their memory bank or the addresses of their bytes, so reading one throws, naming it.
/// </summary>
internal static class SrPowerSupplyMemoryMap
{
    internal static ushort Bank => throw new System.NotSupportedException("SrPowerSupplyMemoryMap.Bank");

    internal static byte EnabledAddress => throw new System.NotSupportedException("SrPowerSupplyMemoryMap.EnabledAddress");

    internal static byte ValuesAddress => throw new System.NotSupportedException("SrPowerSupplyMemoryMap.ValuesAddress");
}
