namespace NetworkLayout
{
    /// <summary>
    /// State of a <see cref="NetworkNode"/>.
    /// </summary>
    public enum NetworkState
    {
        Enabled = 0,
        Configured,
        Offline,
        NOT_RESPONDING,
        Commissioned
    }
}
