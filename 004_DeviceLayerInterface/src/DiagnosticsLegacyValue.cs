/*
 * Data shapes for legacy diagnostics values, all marked obsolete. The base value carries the
 * memory bank, names, unit, and an optional operator and factor. Subclasses add a single driver
 * value, a list of named items, or a collection of bit entries.
 */
using System;
using System.Collections.Generic;

namespace DeviceLayerInterface
{
    [Obsolete("Only used for legacy diagnostics")]
    public class DiagnosticsLegacyValue
    {
        public string MemoryBank { get; set; }

        public string SwName { get; set; }

        public string DisplayUnit { get; set; }

        public string MathOperator { get; set; }

        public int? AlterationFactor { get; set; }

        public string ValueId { get; set; }
    }

    [Obsolete("Only used for legacy diagnostics")]
    public class SingleDiagnosticsLegacyValue : DiagnosticsLegacyValue
    {
        public string DisplayName { get; set; }

        /// <summary>
        /// Nullable, so a missing value stays distinct from zero.
        /// </summary>
        public uint? DriverValue { get; set; }
    }

    /// <summary>
    /// Does not derive from DiagnosticsLegacyValue, so a bit entry carries only its name, value and
    /// bit index, not a memory bank or unit of its own.
    /// </summary>
    [Obsolete("Only used for legacy diagnostics")]
    public class BitSingleDiagnosticsLegacyValue
    {
        public string DisplayName { get; set; }

        public uint? DriverValue { get; set; }

        public int? DisplayBit { get; set; }
    }

    [Obsolete("Only used for legacy diagnostics")]
    public class ListDiagnosticsLegacyValue : DiagnosticsLegacyValue
    {
        public string DisplayName { get; set; }

        public IList<DiagnosticsLegacyValueListItem> ListItems { get; set; }
    }

    [Obsolete("Only used for legacy diagnostics")]
    public class DiagnosticsLegacyValueListItem
    {
        public string DisplayName { get; set; }

        public uint? DriverValue { get; set; }
    }

    [Obsolete("Only used for legacy diagnostics")]
    public class BitCollectionDiagnosticsLegacyValue : DiagnosticsLegacyValue
    {
        public List<BitSingleDiagnosticsLegacyValue> BitValues { get; set; }
    }
}
