/*
 * Holds a memory bank's last location and content version, set only by the constructor because
 * both setters are private; Equals compares both numbers by value and Clone copies them into a new
 * instance.
 */
using System;
using Utility;

namespace CapabilitiesModule {
    public class MemoryBankVersion : IEquatable<MemoryBankVersion>, ICloneable {
        public MemoryBankVersion(int lastLocation, int contentVersion) {
            this.LastLocation = lastLocation;
            this.ContentVersion = contentVersion;
        }

        public int LastLocation { get; private set; }
        public int ContentVersion { get; private set; }

        public bool Equals(MemoryBankVersion other) {
            // A null argument is never equal, so Equals(null) returns false.
            if (other == null)
                return false;

            if (this.LastLocation != other.LastLocation)
                return false;

            return this.ContentVersion == other.ContentVersion;
        }

        public object Clone()
        {
            return new MemoryBankVersion(LastLocation, ContentVersion);
        }
    }
}
