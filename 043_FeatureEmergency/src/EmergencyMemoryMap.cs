using System;

// Where the emergency settings live on the device and the command ids written to its command
// entry. No file of the program holds these numbers, so reading one throws, naming it.

internal static class DevMemoryBanksMapping
{
    internal static ushort Emergency => throw new NotSupportedException("DevMemoryBanksMapping.Emergency");
}

internal static class EmergencyParams
{
    internal static byte CommandPointer => throw new NotSupportedException("EmergencyParams.CommandPointer");

    internal static byte EmergencyLevelPointer => throw new NotSupportedException("EmergencyParams.EmergencyLevelPointer");

    internal static byte EmergencyStatusPointer => throw new NotSupportedException("EmergencyParams.EmergencyStatusPointer");

    internal static byte DimmingEnabled => throw new NotSupportedException("EmergencyParams.DimmingEnabled");
}

internal static class EmergencyMessageId
{
    internal static byte EnableFeature => throw new NotSupportedException("EmergencyMessageId.EnableFeature");

    internal static byte DisableFeature => throw new NotSupportedException("EmergencyMessageId.DisableFeature");

    internal static byte EnableDimming => throw new NotSupportedException("EmergencyMessageId.EnableDimming");

    internal static byte DisableDimming => throw new NotSupportedException("EmergencyMessageId.DisableDimming");
}
