using System;

namespace FeaturesHandler.Scripts.Traceability
{
    /// <summary>
    /// Record of which programmer, interface and user produced a configuration, plus the
    /// programmer's four-part version; two records match only when all seven values match.
    /// </summary>
    public class TraceabilityRecordData : IEquatable<TraceabilityRecordData>
    {
        public int ProgrammerId {set; get; }

        public int InterfaceId { set; get; }

        public long UserId { set; get; }

        /// <summary>
        /// Programmer version [x].y.z.t  where x is the major, y the minor, z the micro and t the update
        /// </summary>
        public int ProgrammerVersionMajor { set; get; }

        /// <summary>
        /// Programmer version x.[y].z.t  where x is the major, y the minor, z the micro and t the update
        /// </summary>
        public int ProgrammerVersionMinor { set; get; }

        /// <summary>
        /// Programmer version x.y.[z].t  where x is the major, y the minor, z the micro and t the update
        /// </summary>
        public int ProgrammerVersionMicro { set; get; }

        /// <summary>
        /// Programmer version x.y.z.[t]  where x is the major, y the minor, z the micro and t the update
        /// </summary>
        public int ProgrammerVersionUpdate { set; get; }

        /// <summary>
        /// Compares every property by value and returns false for a null argument. GetHashCode is
        /// not overridden, so equal records can still hash differently in dictionaries or sets.
        /// </summary>
        public bool Equals(TraceabilityRecordData other)
        {
            return 
                other != null &&
                this.ProgrammerId == other.ProgrammerId &&
                this.InterfaceId== other.InterfaceId && 
                this.UserId == other.UserId &&
                this.ProgrammerVersionMajor == other.ProgrammerVersionMajor &&
                this.ProgrammerVersionMinor == other.ProgrammerVersionMinor &&
                this.ProgrammerVersionMicro == other.ProgrammerVersionMicro &&
                this.ProgrammerVersionUpdate == other.ProgrammerVersionUpdate;
        }
    }
}
