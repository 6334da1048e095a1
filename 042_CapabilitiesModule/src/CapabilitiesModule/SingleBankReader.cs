namespace CapabilitiesModule
{
    /// <summary>
    /// Memory bank reader for a single memory bank.
    /// </summary>
    internal class SingleBankReader : MemoryBankReader2
    {
        /// <summary>
        /// Basic constructor for SingleBankReader.
        /// </summary>
        /// <param name="mb">Memory bank address space.</param>
        /// <param name="subMb">Memory bank address offset.</param>
        internal SingleBankReader(int mb, int subMb)
            : base(mb, subMb)
        {
        }

        /// <summary>
        /// <see cref="MemoryBankVersion"/> built from the content version.
        /// </summary>
        internal override MemoryBankVersion Version
        {
            get
            {
                // Builds a new MemoryBankVersion on every get from the ContentVersion the base
                // reader holds, so callers never share one instance between reads.
                return new MemoryBankVersion(ConstantTable.aaw(2), ContentVersion);
            }
        }
    }
}
