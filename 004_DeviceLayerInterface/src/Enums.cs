namespace DeviceLayerInterface
{
    /// <summary>
    /// How the AOC may be enabled. The capability byte gives 0, 1 or 2 (Disabled, Enabled,
    /// Selectable); the AOC feature names the same modes DISABLED_UNTIL_ENABLED, READONLY and
    /// EDITABLE. The database holds the member name.
    /// </summary>
    public enum AocEnablingMode
    {
        Disabled = 0,
        DISABLED_UNTIL_ENABLED = Disabled,
        Enabled = 1,
        READONLY = Enabled,
        Selectable = 2,
        EDITABLE = Selectable
    }

    /// <summary>
    /// Where the AOC starts; only VALUE takes over the default value. The database holds the
    /// member name.
    /// </summary>
    public enum AocDefaultMode
    {
        PWM,
        ON,
        VALUE
    }

    /// <summary>
    /// No member of it is read or set anywhere; the property stays null.
    /// </summary>
    public enum APLEnablingMode
    {
    }

    /// <summary>
    /// No member of it is read or set anywhere; the property stays null.
    /// </summary>
    public enum APLDefaultMode
    {
    }

    /// <summary>
    /// Whether the extended fade time is offered. The capability byte gives 0 (Hidden) or 1
    /// (Visible); the dynadimmer features name the same states Disabled/Off and Enabled.
    /// </summary>
    public enum DynadimExtendedFadeTime
    {
        Hidden = 0,
        Disabled = Hidden,
        Off = Hidden,
        Visible = 1,
        Enabled = Visible,
        Two = 2
    }

    /// <summary>
    /// How a dynadimmer schedule is time based. The capability bits give 0, 1 or 2 (Hidden,
    /// Visible, Enabled). Hidden: never time based (None, Hours). Visible: the device holds the
    /// time-based flag, either way is accepted (Offset, Ignore, All). Enabled: always time based
    /// (Maximum, Minutes, Time, TimeBased).
    /// </summary>
    public enum DynadimTimeBased
    {
        Hidden = 0,
        None = Hidden,
        Hours = Hidden,
        Visible = 1,
        Offset = Visible,
        Ignore = Visible,
        All = Visible,
        Enabled = 2,
        Maximum = Enabled,
        Minutes = Enabled,
        Time = Enabled,
        TimeBased = Enabled
    }

    /// <summary>
    /// Whether the dynadimmer scenes carry a tunable-white (CCT) value. The capability byte gives
    /// 0 (Hidden) or 1 (Visible).
    /// </summary>
    public enum DynadimTwBased
    {
        Hidden = 0,
        Disabled = Hidden,
        None = Hidden,
        Visible = 1,
        Enabled = Visible,
        Cct = Visible,
        Value = Visible,
        Absolute = Visible
    }

    /// <summary>
    /// Unit of the emergency level limits; the database holds the member name.
    /// </summary>
    public enum EmergencyLevelUnit
    {
        Percentage,
        ArcPower
    }

    /// <summary>
    /// How submemory banks are stored to NVRAM after a write: not at all, through the generic
    /// command entry (DC 0xC802) or through the specific store command (DC 0x5600). The database
    /// holds the member name.
    /// </summary>
    public enum StoreSubmbToNvram
    {
        No = 0,
        NotSupported = No,
        ViaCommandEntry = 1,
        DeviceInitiallize = ViaCommandEntry,
        SpecificCommand = 2,
        TestMode = SpecificCommand
    }

    /// <summary>
    /// Which memory layout is active: the preferred (main, original) one or the custom one.
    /// </summary>
    public enum MemoryLayoutSwitch
    {
        Preferred = 0,
        MainOriginal = Preferred,
        Custom = 1
    }

    /// <summary>
    /// Where the preferred MB file was loaded from.
    /// </summary>
    public enum MbFileSource
    {
        FromResource,
        FromXml
    }

    /// <summary>
    /// 0, the value of a new device, means not (yet) connected.
    /// </summary>
    public enum DeviceState
    {
        Connected = 1
    }

    /// <summary>
    /// 0, the value of a new device, means not (yet) initialized.
    /// </summary>
    public enum DeviceInitStatus
    {
        Initialized = 1
    }
}
