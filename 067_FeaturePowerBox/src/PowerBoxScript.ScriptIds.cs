internal abstract partial class PowerBoxScript
{
    /// <summary>
    /// Script id the device's feature list gives for reading the PowerBox device info; named after
    /// the script class, as the other plugins' ids are.
    /// </summary>
    internal const string GET_POWERBOX_DATA_SCRIPT_ID = "PowerBoxScript";
}
