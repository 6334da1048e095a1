namespace NetworkLayout
{
    /// <summary>
    /// Type of a device found in a network. Names the parts spell differently for the same type
    /// share one value.
    /// </summary>
    public enum DeviceType
    {
        UNKNOWN = 0,
        CONTROLGEAR,
        CONTROLDEVICE,
        Control = CONTROLDEVICE,
        SENSOR,
        CONTAINER,
        CONTROLGEAR_LED,
        Led = CONTROLGEAR_LED,
        CONTROLGEAR_SWITCHING,
        CONTROLGEAR_CONTAINER,
        HidAttLedDriver,
        Invalid,
        All,
        Flame,
        FlameIonSensor,
        TransformableInverted,
        FactorySetting,

        /// <summary>
        /// Read by name: a device whose types include BTApp is marked connected by the device layer.
        /// </summary>
        BTApp
    }
}
