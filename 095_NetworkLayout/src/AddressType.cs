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
        // An item with no address of its own: the same as None, it goes to the selected node.
        Unknown = None
    }
}
