using System;
using Utility;

namespace CapabilitiesModule
{
    /// <summary>
    /// Class that represents a connection of a sub capability and a version,
    /// represents the actual versioned information, Versioning system version of
    /// the implementation of the sub capability, to be stored on a memory bank or whatever to
    /// be transmitted on the network.
    /// </summary>
    public class VersionedSubCapability : IEquatable<VersionedSubCapability>, ICloneable
    {
        /// <summary>
        /// The sub capability identifier
        /// </summary>
        public SubCapability SubCapability { get; set; }
        /// <summary>
        /// ID of the memory bank which the versioning system uses to store information for this sub capability.
        /// </summary>
        public ushort MemoryBankId { get; set; }
        /// <summary>
        /// Version, Versioning system version of the implementation of the sub capability, 
        /// </summary>
        public MemoryBankVersion Version { get; set; }

        /// <summary>
        /// Version is cloned so the copy never shares a MemoryBankVersion with the source;
        /// SubCapability and MemoryBankId are copied as values. Throws if Version is null.
        /// </summary>
        public object Clone()
        {
            return new VersionedSubCapability
            {
                SubCapability = this.SubCapability,
                MemoryBankId = this.MemoryBankId,
                Version = (MemoryBankVersion)this.Version.Clone()
            };
        }

        /// <summary>
        /// Two entries are equal only when sub capability, bank id, last location and content
        /// version all match. Equals(object) and GetHashCode are not overridden, so hash
        /// collections still use reference identity.
        /// </summary>
        public bool Equals(VersionedSubCapability other)
        {
            if (other == null)
                return false;

            if (this.SubCapability != other.SubCapability || this.MemoryBankId != other.MemoryBankId)
                return false;

            // Throws if this Version is null; a null Version on the other side gives false.
            return this.Version.Equals(other.Version);
        }
    }
}
