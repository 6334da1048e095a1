namespace DaliCommunicationModule
{
    /// <summary>
    /// Ranges of DALI short addresses and groups.
    /// </summary>
    internal static class CommunicationConstants
    {
        internal const byte MAX_SHORT_ADDRESS = 63;

        internal const int MIN_GROUP_NUMBER = 0;

        internal const int MAX_GROUP_NUMBER = 15;
    }
}
