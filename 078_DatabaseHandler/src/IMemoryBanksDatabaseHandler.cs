namespace DatabaseHandler
{
    /// <summary>
    /// Looks up the layout of the memory banks of a device in the device database.
    /// </summary>
    public interface IMemoryBanksDatabaseHandler
    {
        /// <summary>
        /// Checks whether the database knows the layout of this memory bank version.
        /// </summary>
        bool CheckIfMemoryBankIsSupported(int memoryBank, int majorVersion, int minorVersion);

        /// <summary>
        /// Gets where a parameter sits in this memory bank version, or null when the database does not know it.
        /// </summary>
        MemoryBanksDatabaseHandler.ParameterValues GetParameterValues(int memoryBank, int majorVersion, int minorVersion, string parameterName);
    }
}
