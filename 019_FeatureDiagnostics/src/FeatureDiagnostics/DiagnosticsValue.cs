/*
 * Holds the data of one diagnostics value. An abstract base keeps the shared display settings and
 * an availability state. Each subclass adds a raw DriverValue of its own type (nullable long,
 * nullable uint or bool) or a list of named integer items. Nullable settings can be left empty.
 */
using System.Collections.Generic;

namespace FeatureDiagnostics
{
    public abstract class DiagnosticsValue
    {
        public string DisplayName { get; set; }
        public int? DisplayNameExt { get; set; }
        public string DisplayUnit { get; set; }
        public int? DisplayNumberOfDecimalDigits { get; set; }
        public int? DisplayValueScalingFactor { get; set; }
        public int? DisplayValueOffset { get; set; }
        public int? NumberOfBytes { get; set; }

        /// <summary>
        /// Starts as Valid on every new instance until a caller changes it.
        /// </summary>
        public ValueAvailability Availability { get; set; } = ValueAvailability.Valid;

        protected DiagnosticsValue()
        {
        }
    }

    public class SingleDiagnosticsValue : DiagnosticsValue
    {
        public long? DriverValue { get; set; }
    }

    public class TimeDiagnosticsValue : DiagnosticsValue
    {
        public uint? DriverValue { get; set; }
    }

    public class BitDiagnosticsValue : DiagnosticsValue
    {
        /// <summary>
        /// Unlike the other DriverValue properties this one is not nullable and defaults to false.
        /// </summary>
        public bool DriverValue { get; set; }
    }

    public class ListDiagnosticsValue : DiagnosticsValue
    {
        /// <summary>
        /// Not initialized here, so it stays null until a caller assigns a list.
        /// </summary>
        public IList<DiagnosticsValueListItem> ListItems { get; set; }
    }

    public class DiagnosticsValueListItem
    {
        public string DisplayName { get; set; }
        public int DriverValue { get; set; }
    }
}
