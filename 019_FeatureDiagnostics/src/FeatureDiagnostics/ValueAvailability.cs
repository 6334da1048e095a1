namespace FeatureDiagnostics
{
    /// <summary>
    /// Whether a diagnostics value holds a reading. Valid has the value of ReadWriteStatus.DataReady,
    /// which the DiiA control gear script casts to this type.
    /// </summary>
    public enum ValueAvailability
    {
        NotAvailable = 0,
        Valid = 6,
        VALID = Valid
    }
}
