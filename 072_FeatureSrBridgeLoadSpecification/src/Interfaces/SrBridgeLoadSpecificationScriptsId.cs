namespace SrBridgeLoadSpecification.Interfaces
{
    /// <summary>
    /// The script ids the device's feature list names for this feature: the read script of the
    /// first version and the script of the version that also applies the enable flags.
    /// </summary>
    public static class SrBridgeLoadSpecificationScriptsId
    {
        public const string SbcnmReadConfigProvisioningDetails = "SbcnmReadConfigProvisioningDetails";

        public const string SprApply = "SprApply";
    }
}
