namespace CommLayerInterface
{
    /// <summary>
    /// Values shared by the communication layer and its handlers.
    /// </summary>
    public static class CommLayerConstants
    {
        /// <summary>
        /// Transaction id that is never handed out, so it can mark "no transaction".
        /// </summary>
        public const int InvalidTransaction = -1;

        /// <summary>
        /// DALI broadcast address: a message to it reaches every device on the bus.
        /// </summary>
        public const byte DaliBroadCastAddress = 0xFF;
    }
}
