namespace FeatureDiagnostics
{
    /// <summary>
    /// How the diagnostics values of a device are described, which decides how they are shown.
    /// 0, the value of a new diagnostics view model, is the standard description.
    /// </summary>
    public enum DiagnosticsValueSpecification
    {
        Generic = 1
    }
}
