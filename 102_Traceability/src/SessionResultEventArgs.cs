/// <summary>
/// Event data that carries a single boolean result set at construction.
/// </summary>
internal class SessionResultEventArgs : System.EventArgs
{
    private readonly bool _result;

    internal SessionResultEventArgs(bool result)
    {
        _result = result;
    }

    internal bool Result => _result;
}
