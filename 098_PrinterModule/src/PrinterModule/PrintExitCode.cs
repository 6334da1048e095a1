namespace PrinterModule
{
    /// <summary>
    /// Outcome of a print command; None means the queue reported no problem.
    /// </summary>
    public enum PrintExitCode
    {
        None,
        Other,
        Offline,
        UserIntervention,
        PrintError,
        InvalidPrinterConfig,
        UnspecifiedPrinterError,
        PrinterNotFound
    }
}
