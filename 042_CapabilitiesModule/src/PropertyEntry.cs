/// <summary>
/// Represents a single-address entry of a <seealso cref="CapabilityKey"/>
/// </summary>
internal class PropertyEntry : BankEntry
{
    /// <summary>
    /// Identifies which configuration parameter this address range holds.
    /// </summary>
    private ConfigurationParameter _property;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="property">Property</param>
    /// <param name="address">Starting address of the memory bank entry</param>
    /// <param name="length">Length of the memory bank entry</param>
    internal PropertyEntry(ConfigurationParameter property, int address, int length) : base(address, length)
    {
        // Property is fixed at construction; filtering builds a new entry instead of changing this
        // one.
        Property = property;
    }

    /// <summary>
    /// Property
    /// </summary>
    internal ConfigurationParameter Property
    {
        get => _property;
        private set => _property = value;
    }
}
