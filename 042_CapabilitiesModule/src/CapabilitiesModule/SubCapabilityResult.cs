using System;

namespace CapabilitiesModule {
    /// <summary>
    /// Immutable result pairing a sub capability name with the memory bank that holds it; all
    /// values are fixed at construction and no argument is checked, so a null name is kept as
    /// given.
    /// </summary>
    public class SubCapabilityResult {
        public SubCapabilityResult(string subCapabilityName, ushort memoryBankId, int memoryBankLastLocation, int memoryBankVersion) {
            this.SubCapabilityName = subCapabilityName;
            this.MemoryBankId = memoryBankId;
            this.MemoryBankLastLocation = memoryBankLastLocation;
            this.MemoryBankVersion = memoryBankVersion;
        }

        /// <summary>
        /// Name of the Sub Capability
        /// </summary>
        public string SubCapabilityName { get; private set; }
        /// <summary>
        /// Id of the initialized MemoryBank in which to store the Sub capability
        /// </summary>
        public ushort MemoryBankId { get; private set; }
        /// <summary>
        /// Last location in the currently on buffer initialized memory bank.
        /// </summary>
        public int MemoryBankLastLocation { get; private set; }
        /// <summary>
        /// Version Memory on the buffer is stored in.
        /// </summary>
        public int MemoryBankVersion { get; private set; }
    }
}
