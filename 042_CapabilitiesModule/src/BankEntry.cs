/// <summary>
/// Represents a <seealso cref="CapabilityKey"/> entry
/// </summary>
internal abstract class BankEntry
{
    /// <summary>
    /// Both fields are set once in the constructor and only read afterwards.
    /// </summary>
    private int _addressBegin;
    private int _length;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="address">Starting address of the memory bank entry</param>
    /// <param name="length">Length of the memory bank entry</param>
    protected BankEntry(int address, int length)
    {
        Address = address;
        // No range check is made; negative or zero values are stored as given.
        Length  = length;
    }

    /// <summary>
    /// Beginning of the address of the memory bank entry
    /// </summary>
    internal int Address
    {
        get => _addressBegin;
        private set => _addressBegin = value;
    }

    /// <summary>
    /// Length of the memory bank entry
    /// </summary>
    internal int Length
    {
        get => _length;
        private set => _length = value;
    }
}
