namespace NetworkLayout
{
    /// <summary>
    /// Kind of address <see cref="NetworkAddressFactory"/> creates.
    /// </summary>
    public enum AddressType
    {
        None = 0,
        Broadcast,
        Group,
        ShortDevice,
        Unknown
    }
}
