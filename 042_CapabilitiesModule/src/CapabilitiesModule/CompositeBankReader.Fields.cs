namespace CapabilitiesModule
{
    using System;
    using System.Collections.Generic;

    internal partial class CompositeBankReader
    {
        /// <summary>
        /// The readers in the order they report.
        /// </summary>
        private readonly List<VersionReader> _readerList;

        /// <summary>
        /// Address and version reported by each reader so far.
        /// </summary>
        private readonly List<Tuple<ushort, MemoryBankVersion>> _memoryBanksRead;

        /// <summary>
        /// Index of the reader whose report comes next.
        /// </summary>
        private int _readersRead;
    }
}
