using System;

internal partial class EmergencyBatteryHandler
{
    /// <summary>
    /// Indexes handed to the hidden constant lookup for the battery addresses; no file holds
    /// their numbers.
    /// </summary>
    private static int START_BATTERY_CAPACITY_ADDR => throw new NotSupportedException("EmergencyBatteryHandler.START_BATTERY_CAPACITY_ADDR");

    private static int START_BATTERY_TYPE_ADDR => throw new NotSupportedException("EmergencyBatteryHandler.START_BATTERY_TYPE_ADDR");
}
