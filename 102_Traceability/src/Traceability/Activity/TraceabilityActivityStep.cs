namespace Traceability.Activity
{
    /// <summary>
    /// The steps of <see cref="TraceabilityActivity"/>. The activity takes its steps only from a
    /// hidden lookup (ConfigValueLookup.lx), so no step is named here.
    /// </summary>
    public enum TraceabilityActivityStep
    {
    }
}
