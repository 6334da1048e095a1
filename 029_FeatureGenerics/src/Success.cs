namespace FeatureGenerics
{
    /// <summary>
    /// Outcome of a feature action as carried by <see cref="ResultEventArgs"/>. The parts name the
    /// outcomes in several ways; names for the same outcome share one value (the script handler
    /// reports OK where the facade waits for True, and Failed where it reports False).
    /// Unknown comes first, so a ResultEventArgs made without a result holds Unknown.
    /// </summary>
    public enum Success
    {
        Unknown,
        True,
        False,
        Busy,
        NotSupported,
        DatabaseConnectionError,

        Yes = True,
        OK = True,
        Successful = True,

        No = False,
        Failed = False,
        Unsuccessful = False
    }
}
