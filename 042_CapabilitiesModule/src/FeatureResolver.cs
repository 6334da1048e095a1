/*
 * Maps reported sub-capabilities, each tagged with a memory bank code and a version, to feature
 * results by matching them against fixed lookup tables built from ConstantTable and StringVault.
 * BuildFeatures runs three passes over one input list, and each pass appends to one shared output
 * list. The first pass is a one-row-per-feature lookup in the main table. The second uses two
 * occupancy/daylight tables, where the first complete table wins, and the third uses ActiLume
 * tables that need several sub-capabilities present together. Every table is rebuilt on each call
 * and nothing is kept between calls. ToVersionedSubCapabilities goes the other way, flattening
 * every table into entries shaped like BuildFeatures' input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CapabilitiesModule;
using CommLayerInterface;
using Utility;

/// <summary>
/// Keeps no mutable state. Every table method returns a newly built list, so a caller may modify a
/// returned list without affecting later calls, and two calls never hand out the same row objects.
/// </summary>
internal static class FeatureResolver
{
    private const string PLACEHOLDER_TOKEN = "placeholder";

    /// <summary>
    /// The input list is only read: each pass walks a ToList snapshot, and nothing is removed or
    /// reordered. The returned list is new and ordered by pass: main-table matches in input order,
    /// then at most one occupancy/daylight result, then the ActiLume results. For an empty input
    /// every pass finds nothing and the result is empty, because a table that has rows cannot be
    /// complete without any entries.
    /// </summary>
    internal static List<FeatureResult> BuildFeatures(List<VersionedSubCapability> versionedSubCapabilities)
    {
        // A null list is rejected before any pass runs. The single string given to
        // ArgumentNullException is its parameter name, and here that text comes from a StringVault
        // lookup.
        if (versionedSubCapabilities == null)
            throw new ArgumentNullException(StringVault.LookupString(30308));

        // The one accumulator that every pass appends to. No pass reads or removes what an earlier
        // pass added, so the passes are independent of each other and their order only decides the
        // order of the output.
        List<FeatureResult> features = new List<FeatureResult>();

        // Adds one result per input entry that matches a row of the main table. An entry repeated
        // in the input yields its feature twice, and an entry matching no row is skipped without
        // error.
        TryGetFeaturesExtractedFromHexFiles(versionedSubCapabilities, features);
        // Adds at most one OccupancyDaylight result, chosen by which of two presence-only tables
        // the input completes; unrelated entries in the input do not affect the choice.
        TryGetLowConfidenceFeatures(versionedSubCapabilities, features);
        // Adds results that depend on a whole group of entries being present: the ActiLume mode,
        // the wired or wireless pair, and the scene feature. Any combination of these can be added
        // in one call, since each group is checked on its own.
        TryGetHighLevelFeaturesWhichNeedCheckOnMoreThanOneSubCapability(versionedSubCapabilities, features);

        // Returned even when no pass added anything; this method never returns null.
        return features;
    }

    /// <summary>
    /// Reverses the lookups: one entry per row of every table, carrying the row's sub-capability,
    /// the ushort code of its bank id and its MemoryBankVersion object. Rows whose values appear in
    /// more than one table, such as the first row the two occupancy tables share, produce more than
    /// one entry with the same values, so the result can hold duplicates. Its order follows the
    /// concatenation order of GetAllLayouts.
    /// </summary>
    internal static List<VersionedSubCapability> ToVersionedSubCapabilities()
    {
        // Filled in the same order GetAllLayouts returns its rows; no deduplication is done at any
        // point.
        List<VersionedSubCapability> allVersionedSubCapabilities = new List<VersionedSubCapability>();
        // The row's FeatureResult is never read here, so rows from the presence-only tables, whose
        // result is null, are handled exactly like main-table rows.
        foreach (var record in GetAllLayouts())
        {
            // MemoryBankId receives the packed ushort Code, not the MemoryBankId object, because
            // both lookups compare against the code with ==. Version is the row's own
            // MemoryBankVersion object, which the lookups later match through its Equals.
            allVersionedSubCapabilities.Add(new VersionedSubCapability()
            {
                SubCapability = record.SubCapability,
                MemoryBankId = record.MemoryBankWithVersion.MemoryBankId.Code,
                Version = record.MemoryBankWithVersion.Version
            });
        }
        // Returns a new list the caller owns. It is never empty, because the main table is a
        // literal list with many rows.
        return allVersionedSubCapabilities;
    }

    /// <summary>
    /// One table row: a key made of a sub-capability and a memory bank with version, plus the
    /// FeatureResult the row stands for. Presence-only tables store null as the result and are used
    /// only to test whether a set of entries is all there. The class keeps default reference
    /// equality, which matters in TryGetFeature: Contains there counts a row object once, even when
    /// another row holds equal values.
    /// </summary>
    internal class LayoutEntry
    {
        /// <summary>
        /// Stores its arguments without checks. Null is accepted for each of them, and every row of
        /// the presence-only tables passes null for featureResult.
        /// </summary>
        internal LayoutEntry(SubCapability subCapability, MemoryBankWithVersion memoryBankWithVersion, FeatureResult featureResult)
        {
            // The three properties have private setters, and nothing in this class writes them
            // after construction, so a row keeps its key and result for its lifetime.
            SubCapability = subCapability;
            MemoryBankWithVersion = memoryBankWithVersion;
            FeatureResult = featureResult;
        }

        /// <summary>
        /// Compared with == against the entry's SubCapability in both lookups; it is the first part
        /// of every row key.
        /// </summary>
        internal SubCapability SubCapability { get; private set; }
        /// <summary>
        /// Its Version, compared through Equals, and its MemoryBankId.Code, compared with ==, form
        /// the rest of the lookup key.
        /// </summary>
        internal MemoryBankWithVersion MemoryBankWithVersion { get; private set; }
        /// <summary>
        /// Read only by the main-table pass, which builds a new FeatureResult from its settings and
        /// script. It is null in every row of the presence-only tables, which no code here
        /// dereferences.
        /// </summary>
        internal FeatureResult FeatureResult { get; private set; }
    }

    /// <summary>
    /// Pairs a MemoryBankVersion with a bank id and forms the memory part of a row key. Equality is
    /// by value: a version equal by MemoryBankVersion.Equals and a bank with the same code.
    /// </summary>
    internal class MemoryBankWithVersion : IEquatable<MemoryBankWithVersion>
    {
        /// <summary>
        /// Note the argument order: the first number is the last location, the second the version,
        /// and both go into one MemoryBankVersion. In the table rows the first ConstantTable value
        /// passed here is therefore the last location, not the version.
        /// </summary>
        internal MemoryBankWithVersion(int lastLocation, int version, MemoryBankId memoryBankId)
        {
            // Both numbers are handed to MemoryBankVersion, and how two rows' versions compare,
            // including whether the last location matters, is decided by that type's Equals.
            Version = new MemoryBankVersion(lastLocation, version);
            // Kept exactly as given; this constructor does not reject a null id.
            MemoryBankId = memoryBankId;
        }
        /// <summary>
        /// Set once in the constructor and never null afterwards; the lookups compare it with the
        /// entry's version through MemoryBankVersion.Equals.
        /// </summary>
        internal MemoryBankVersion Version { get; private set; }
        /// <summary>
        /// Holds the bank id whose Code is copied into VersionedSubCapability and compared during
        /// lookups.
        /// </summary>
        internal MemoryBankId MemoryBankId { get; private set; }

        /// <summary>
        /// Two instances are equal when their versions are equal by MemoryBankVersion.Equals and
        /// their bank ids have the same Code; the version is tested first.
        /// </summary>
        public bool Equals(MemoryBankWithVersion other)
        {
            // A null argument is never equal to an instance, so no exception is thrown for it.
            if (other == null)
                return false;

            // Version is always present because the constructor creates it, so this call cannot
            // fail on this side.
            if (!Version.Equals(other.Version))
                return false;

            // Overload resolution picks MemoryBankId.Equals(MemoryBankId) below, which compares
            // Code values. If this instance was constructed with a null id, this call throws
            // NullReferenceException.
            return MemoryBankId.Equals(other.MemoryBankId);
        }
    }

    /// <summary>
    /// A memory bank address packed into a ushort code. The code is its only state and the only
    /// thing used to identify it, both in Equals and in the lookups.
    /// </summary>
    internal class MemoryBankId : IEquatable<MemoryBankId>
    {
        /// <summary>
        /// Readonly, so an id never changes after construction, and two ids that compare equal stay
        /// equal.
        /// </summary>
        private readonly ushort _code;

        /// <summary>
        /// One-part form, used by table rows that name only a bank: the byte is shifted left into
        /// the code, and the bits below the shift amount stay zero.
        /// </summary>
        internal MemoryBankId(byte memoryBankId)
        {
            // The byte is promoted to int before the shift, C# uses only the low five bits of an
            // int shift count, and the ushort cast keeps the low 16 bits. With a shift of 8 or
            // less nothing is lost, e.g. 0xAB << 8 gives 0xAB00; a larger shift drops the top bits
            // of the byte. Table rows cast their ConstantTable value to byte before calling, which
            // in the default unchecked context keeps only its low 8 bits.
            _code = (ushort)(memoryBankId << ConstantTable.Get(6));
        }

        /// <summary>
        /// Two-part form for a bank and a sub-bank. The packing is done entirely by
        /// MemoryAddress.Compose, so a one-part and a two-part id compare equal only when the shift
        /// above and Compose happen to give the same code.
        /// </summary>
        internal MemoryBankId(int memoryBankId, int subMemoryBankId)
        {
            // Whatever Compose returns is stored unchanged as the code.
            _code = MemoryAddress.Compose(memoryBankId, subMemoryBankId);
        }

        /// <summary>
        /// The value copied into VersionedSubCapability.MemoryBankId by ToVersionedSubCapabilities
        /// and compared with == in both lookups, so input entries must carry this packed code.
        /// </summary>
        internal ushort Code { get { return _code; } }

        /// <summary>
        /// Two ids are equal exactly when their codes are equal, regardless of which constructor
        /// built them.
        /// </summary>
        public bool Equals(MemoryBankId other)
        {
            // Null is never equal to an id.
            if (other == null)
                return false;

            // A plain ushort comparison; no other state takes part.
            return Code == other.Code;
        }
    }

    /// <summary>
    /// Main-table pass. For each input entry it looks for the one row whose sub-capability, version
    /// and bank code all match. For each hit it appends a new FeatureResult built from that row's
    /// settings and script. Entries matching no row add nothing.
    /// </summary>
    private static void TryGetFeaturesExtractedFromHexFiles(List<VersionedSubCapability> versionedSubCapabilities, List<FeatureResult> features)
    {
        // Built once per call and reused for every entry, so ConstantTable and StringVault are
        // consulted once per BuildFeatures call rather than once per entry.
        List<LayoutEntry> layout = GetFeatureLayout();

        // Walks a ToList snapshot of the input, so output order follows input order and each entry
        // is looked at exactly once.
        foreach (var cap in versionedSubCapabilities.ToList())
        {
            // SingleOrDefault needs the key to be unique in the table. No match gives null and the
            // entry is skipped, and one match gives that row. Two or more matching rows throw
            // InvalidOperationException, which aborts BuildFeatures. Rows may share a
            // sub-capability and bank as long as MemoryBankVersion.Equals tells their versions
            // apart, which is how one sub-capability maps to different settings per version.
            LayoutEntry record = layout.SingleOrDefault(x => x.SubCapability == cap.SubCapability && x.MemoryBankWithVersion.Version.Equals(cap.Version) && x.MemoryBankWithVersion.MemoryBankId.Code == cap.MemoryBankId);
            // Every row of the main table has a FeatureResult, so a hit can read its settings and
            // script. A new FeatureResult is created per hit, so two hits on the same row add two
            // distinct objects.
            if (record != null)
                features.Add(new FeatureResult(record.FeatureResult.FeatureSettings, record.FeatureResult.FeatureScript));
        }
    }

    /// <summary>
    /// Concatenates every table for ToVersionedSubCapabilities: the main table first, then the two
    /// occupancy tables, then the ActiLume mode, wired, wired-mode and scene tables. Rows from
    /// different tables that hold the same values are all kept.
    /// </summary>
    private static List<LayoutEntry> GetAllLayouts()
    {
        // A fresh list, so the returned rows are not shared with any other caller.
        List<LayoutEntry> layouts = new List<LayoutEntry>();
        // Only this table carries FeatureResults; every row from the tables added after it has a
        // null result.
        layouts.AddRange(GetFeatureLayout());
        // This table's first row has the same values as the first row of the dimming table added
        // next, so those values appear twice in the result.
        layouts.AddRange(GetOccupancyDaylightLayout());
        // Differs from the previous table only in its second row's last location.
        layouts.AddRange(GetOccupancyDaylightDimmingLayout());
        // All four rows of this table share one version value.
        layouts.AddRange(GetActiLumeModeLayout());
        // Its three rows reappear almost unchanged in the next table.
        layouts.AddRange(GetActiLumeWiredLayout());
        // Differs from the wired table only in its first row's version number, so its other two
        // rows repeat the wired table's values.
        layouts.AddRange(GetActiLumeWiredModeLayout());
        // A single row, added last.
        layouts.AddRange(GetActiLumeSceneLayout());
        return layouts;
    }

    /// <summary>
    /// Main table: each row maps one key of sub-capability, memory bank version and bank code to
    /// the FeatureResult reported when an input entry carries that key. The table is rebuilt on
    /// every call, so ConstantTable and StringVault are consulted again each time.
    /// </summary>
    private static List<LayoutEntry> GetFeatureLayout()
    {
        // Row shape: a sub-capability cast from a ConstantTable value, then last location, version
        // and bank id (a byte, or a bank and sub-bank pair), then FeatureSettings of a feature id
        // and a second ConstantTable value, plus a StringVault script. One sub-capability often
        // has several rows that differ only in last location or version, each giving a different
        // settings value or script, while some different keys share one result. A new row's key
        // must differ from every other row's, since a duplicate match throws.
        List<LayoutEntry> _layout = new List<LayoutEntry>()
        {
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(38),
                new MemoryBankWithVersion(ConstantTable.Get(15), ConstantTable.Get(56), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(15))),
                new FeatureResult(new FeatureSettings(FeatureSet.ActiLumeGeneral.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31019))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(39),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(56), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(45))),
                new FeatureResult(new FeatureSettings(FeatureSet.ActiLumeScene.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30979))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(55),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(53))),
                new FeatureResult(new FeatureSettings(FeatureSet.StartUpFadeTime.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31097))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(55),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(53))),
                new FeatureResult(new FeatureSettings(FeatureSet.StartUpFadeTime.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(31077))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(22),
                new MemoryBankWithVersion(ConstantTable.Get(80), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(139), ConstantTable.Get(11))),
                new FeatureResult(new FeatureSettings(FeatureSet.ActiveCooling.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31057))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(59),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(6))),
                new FeatureResult(new FeatureSettings(FeatureSet.Alo.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31047))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(59),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(6))),
                new FeatureResult(new FeatureSettings(FeatureSet.Alo.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(31155))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(113),
                new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(195), ConstantTable.Get(2))),
                new FeatureResult(new FeatureSettings(FeatureSet.Alo.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(31167))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(201),
                new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(195), ConstantTable.Get(2))),
                new FeatureResult(new FeatureSettings(FeatureSet.Aoc.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(30884))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(112),
                new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(195), ConstantTable.Get(2))),
                new FeatureResult(new FeatureSettings(FeatureSet.Aoc.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(30867))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(5),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(54), ConstantTable.Get(2))),
                new FeatureResult(new FeatureSettings(FeatureSet.AloMin.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30850))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(62),
                new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(139), ConstantTable.Get(4))),
                new FeatureResult(new FeatureSettings(FeatureSet.Aoc.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30961))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(89),
                new MemoryBankWithVersion(ConstantTable.Get(51), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.AocMultiChannel.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30973))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(101),
                new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(44))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali207DC.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30933))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(95),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(15))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali207MC.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(30919))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(95),
                new MemoryBankWithVersion(ConstantTable.Get(15), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(15))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali207MC.FeatureId, ConstantTable.Get(10)), StringVault.LookupString(31033))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(105),
                new MemoryBankWithVersion(ConstantTable.Get(22), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(6))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali102DC.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31150))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(96),
                new MemoryBankWithVersion(ConstantTable.Get(105), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(80))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali102MC.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(31104))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(96),
                new MemoryBankWithVersion(ConstantTable.Get(108), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(80))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali102MC.FeatureId, ConstantTable.Get(10)), StringVault.LookupString(31218))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(52),
                new MemoryBankWithVersion(ConstantTable.Get(15), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(6))),
                new FeatureResult(new FeatureSettings(FeatureSet.AmpDim.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31204))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(52),
                new MemoryBankWithVersion(ConstantTable.Get(11), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(6))),
                new FeatureResult(new FeatureSettings(FeatureSet.AmpDim.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(31187))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(79),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(146), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.AuxPowerSupply.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31170))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(1),
                new MemoryBankWithVersion(ConstantTable.Get(59), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(7))),
                new FeatureResult(new FeatureSettings(FeatureSet.CctMultiChannel.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31289))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(1),
                new MemoryBankWithVersion(ConstantTable.Get(173), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(7))),
                new FeatureResult(new FeatureSettings(FeatureSet.CctMultiChannel.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(31249))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(28),
                new MemoryBankWithVersion(ConstantTable.Get(49), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.Clo.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32384))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(28),
                new MemoryBankWithVersion(ConstantTable.Get(49), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.Clo.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(32384))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(28),
                new MemoryBankWithVersion(ConstantTable.Get(49), ConstantTable.Get(198), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.Clo.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32384))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(28),
                new MemoryBankWithVersion(ConstantTable.Get(2), ConstantTable.Get(2), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.Clo.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32483))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(29),
                new MemoryBankWithVersion(ConstantTable.Get(49), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.CloLite.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32384))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(29),
                new MemoryBankWithVersion(ConstantTable.Get(49), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.CloLite.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(32384))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(103),
                new MemoryBankWithVersion(ConstantTable.Get(202), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.CloMultiChannel.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32466))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(126),
                new MemoryBankWithVersion(ConstantTable.Get(68), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.CloDualChannel.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32396))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(35),
                new MemoryBankWithVersion(ConstantTable.Get(35), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(178))),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedLightInjector.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(28769))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(37),
                new MemoryBankWithVersion(ConstantTable.Get(52), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(193))),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedLightPwm.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(28764))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(33),
                new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(70))),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedLight.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(28850))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(33),
                new MemoryBankWithVersion(ConstantTable.Get(6), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(70))),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedLight.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(28850))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(33),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(70))),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedLight.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(28837))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(68),
                new MemoryBankWithVersion(ConstantTable.Get(30), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(49))),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedMains.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(28824))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(88),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(183))),
                new FeatureResult(new FeatureSettings(FeatureSet.CodedMainsReceiver.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(28811))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(12),
                new MemoryBankWithVersion(ConstantTable.Get(120), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(1))),
                new FeatureResult(new FeatureSettings(FeatureSet.ComBox.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(28902))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(46),
                new MemoryBankWithVersion(ConstantTable.Get(120), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(1))),
                new FeatureResult(new FeatureSettings(FeatureSet.ComBoxReadOnly.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29189))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(32),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.CorridorMode.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(29308))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(32),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(2), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.CorridorMode.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(29308))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(32),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.CorridorMode.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(29308))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(32),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(10), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.CorridorMode.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(29308))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(32),
                new MemoryBankWithVersion(ConstantTable.Get(80), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.CorridorMode.FeatureId, ConstantTable.Get(10)), StringVault.LookupString(29293))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(84),
                new MemoryBankWithVersion(ConstantTable.Get(36), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(121))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali102.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29278))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(85),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(123))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali207.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29262))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(63),
                new MemoryBankWithVersion(ConstantTable.Get(23), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(36))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali209.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29524))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(77),
                new MemoryBankWithVersion(ConstantTable.Get(46), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(146), ConstantTable.Get(7))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dali202.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29508))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(9),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(144), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.DaliPowerSupply.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29620))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(118),
                new MemoryBankWithVersion(ConstantTable.Get(37), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(146), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsEmergency.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29612))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(127),
                new MemoryBankWithVersion(ConstantTable.Get(48), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(196))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiiAActiveEnergy.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29577))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(19),
                new MemoryBankWithVersion(ConstantTable.Get(48), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(197))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiiAApparentEnergy.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29666))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(91),
                new MemoryBankWithVersion(ConstantTable.Get(48), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(198))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiiALoadSideEnergy.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29661))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(128),
                new MemoryBankWithVersion(ConstantTable.Get(52), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(199))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiiADiagnosticsControlGear.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31800))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(129),
                new MemoryBankWithVersion(ConstantTable.Get(34), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(200))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiiADiagnosticsLightSource.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32458))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(90),
                new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(139))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiiADiagnosticsLuminaireMaintenance.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32557))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(20),
                new MemoryBankWithVersion(ConstantTable.Get(180), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(139), ConstantTable.Get(12))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLed.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32633))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(0),
                new MemoryBankWithVersion(ConstantTable.Get(70), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(55))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset1.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32592))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(0),
                new MemoryBankWithVersion(ConstantTable.Get(70), ConstantTable.Get(0), new MemoryBankId((byte)ConstantTable.Get(55))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset1.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(32590))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(0),
                new MemoryBankWithVersion(ConstantTable.Get(29), ConstantTable.Get(14), new MemoryBankId((byte)ConstantTable.Get(55))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset1.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(32684))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(14),
                new MemoryBankWithVersion(ConstantTable.Get(46), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(69))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset2.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32650))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(14),
                new MemoryBankWithVersion(ConstantTable.Get(12), ConstantTable.Get(0), new MemoryBankId((byte)ConstantTable.Get(69))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset2.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(32744))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(10),
                new MemoryBankWithVersion(ConstantTable.Get(108), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(33))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset3.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32021))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(7),
                new MemoryBankWithVersion(ConstantTable.Get(12), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(43))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsLedSubset4.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32115))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(26),
                new MemoryBankWithVersion(ConstantTable.Get(36), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(145), ConstantTable.Get(7))),
                new FeatureResult(new FeatureSettings(FeatureSet.DiagnosticsMotorController.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32081))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(75),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(127))),
                new FeatureResult(new FeatureSettings(FeatureSet.DloDls.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32180))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(82),
                new MemoryBankWithVersion(ConstantTable.Get(46), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(16))),
                new FeatureResult(new FeatureSettings(FeatureSet.DriverAddressing.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(32163))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(21),
                new MemoryBankWithVersion(ConstantTable.Get(82), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(139), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.DriverTemperatureProtection.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32156))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(21),
                new MemoryBankWithVersion(ConstantTable.Get(6), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(18))),
                new FeatureResult(new FeatureSettings(FeatureSet.DriverTemperatureProtection.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(32224))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(21),
                new MemoryBankWithVersion(ConstantTable.Get(40), ConstantTable.Get(7), new MemoryBankId(ConstantTable.Get(139), ConstantTable.Get(57))),
                new FeatureResult(new FeatureSettings(FeatureSet.DriverTemperatureProtection.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(32224))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(73),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(97))),
                new FeatureResult(new FeatureSettings(FeatureSet.DtlLock.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31985))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(74),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(175))),
                new FeatureResult(new FeatureSettings(FeatureSet.DtlUnlock.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31969))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(11),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(194))),
                new FeatureResult(new FeatureSettings(FeatureSet.DwellTime.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31955))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(30),
                new MemoryBankWithVersion(ConstantTable.Get(45), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dynadim.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31941))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(30),
                new MemoryBankWithVersion(ConstantTable.Get(82), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dynadim.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31941))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(30),
                new MemoryBankWithVersion(ConstantTable.Get(53), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dynadim.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(32053))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(30),
                new MemoryBankWithVersion(ConstantTable.Get(40), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dynadim.FeatureId, ConstantTable.Get(10)), StringVault.LookupString(32037))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(30),
                new MemoryBankWithVersion(ConstantTable.Get(62), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dynadim.FeatureId, ConstantTable.Get(10)), StringVault.LookupString(32037))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(30),
                new MemoryBankWithVersion(ConstantTable.Get(87), ConstantTable.Get(14), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dynadim.FeatureId, ConstantTable.Get(7)), StringVault.LookupString(30515))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(110),
                new MemoryBankWithVersion(ConstantTable.Get(22), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(4))),
                new FeatureResult(new FeatureSettings(FeatureSet.DynadimmerDualChannel.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30499))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(70),
                new MemoryBankWithVersion(ConstantTable.Get(53), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.LumiStep.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30465))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(70),
                new MemoryBankWithVersion(ConstantTable.Get(53), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(41))),
                new FeatureResult(new FeatureSettings(FeatureSet.LumiStep.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(30578))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(70),
                new MemoryBankWithVersion(ConstantTable.Get(82), ConstantTable.Get(0), new MemoryBankId((byte)ConstantTable.Get(41))),
                new FeatureResult(new FeatureSettings(FeatureSet.LumiStep.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(30563))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(15),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(192))),
                new FeatureResult(new FeatureSettings(FeatureSet.Fcc.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30548))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(123),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(147), ConstantTable.Get(48))),
                new FeatureResult(new FeatureSettings(FeatureSet.FccRed.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30528))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(80),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(9))),
                new FeatureResult(new FeatureSettings(FeatureSet.FieldTaskTuning.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30543))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(80),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(0), new MemoryBankId((byte)ConstantTable.Get(9))),
                new FeatureResult(new FeatureSettings(FeatureSet.FieldTaskTuning.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30543))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(58),
                new MemoryBankWithVersion(ConstantTable.Get(31), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(80))),
                new FeatureResult(new FeatureSettings(FeatureSet.Emergency.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31831))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(58),
                new MemoryBankWithVersion(ConstantTable.Get(31), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(80))),
                new FeatureResult(new FeatureSettings(FeatureSet.Emergency.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(31817))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(54),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(82))),
                new FeatureResult(new FeatureSettings(FeatureSet.Eol.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31931))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(54),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(82))),
                new FeatureResult(new FeatureSettings(FeatureSet.Eol.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(31911))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(24),
                new MemoryBankWithVersion(ConstantTable.Get(48), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.EnergyMeter.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31891))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(24),
                new MemoryBankWithVersion(ConstantTable.Get(82), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.EnergyMeter.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31891))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(24),
                new MemoryBankWithVersion(ConstantTable.Get(35), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.EnergyMeter.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(31874))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(24),
                new MemoryBankWithVersion(ConstantTable.Get(35), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.EnergyMeter.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(30301))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(24),
                new MemoryBankWithVersion(ConstantTable.Get(30), ConstantTable.Get(10), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.EnergyMeter.FeatureId, ConstantTable.Get(10)), StringVault.LookupString(30421))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(24),
                new MemoryBankWithVersion(ConstantTable.Get(60), ConstantTable.Get(10), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.EnergyMeter.FeatureId, ConstantTable.Get(7)), StringVault.LookupString(30404))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(45),
                new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30383))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(45),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30284))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(45),
                new MemoryBankWithVersion(ConstantTable.Get(15), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30284))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(45),
                new MemoryBankWithVersion(ConstantTable.Get(12), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30284))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(45),
                new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(30450))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(45),
                new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(4), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(30450))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(45),
                new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(6), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.ControlsInterfaceSelection.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(30450))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(61),
                new MemoryBankWithVersion(ConstantTable.Get(80), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(138), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.BurnIn.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30828))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(60),
                new MemoryBankWithVersion(ConstantTable.Get(80), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(12))),
                new FeatureResult(new FeatureSettings(FeatureSet.GenericLampSelection.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30811))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(56),
                new MemoryBankWithVersion(ConstantTable.Get(46), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.WorkingHours.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30730))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(56),
                new MemoryBankWithVersion(ConstantTable.Get(46), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.WorkingHours.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(32710))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(57),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(10), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.ResetModulesValuesCommand.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30760))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(50),
                new MemoryBankWithVersion(ConstantTable.Get(6), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(7))),
                new FeatureResult(new FeatureSettings(FeatureSet.LineSwitch.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30897))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(50),
                new MemoryBankWithVersion(ConstantTable.Get(11), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(7))),
                new FeatureResult(new FeatureSettings(FeatureSet.LineSwitch.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(29079))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(50),
                new MemoryBankWithVersion(ConstantTable.Get(12), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(7))),
                new FeatureResult(new FeatureSettings(FeatureSet.LineSwitch.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(29066))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(50),
                new MemoryBankWithVersion(ConstantTable.Get(82), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(7))),
                new FeatureResult(new FeatureSettings(FeatureSet.LineSwitch.FeatureId, ConstantTable.Get(10)), StringVault.LookupString(29181))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(53),
                new MemoryBankWithVersion(ConstantTable.Get(51), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(113))),
                new FeatureResult(new FeatureSettings(FeatureSet.Zenmetix.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(29136))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(78),
                new MemoryBankWithVersion(ConstantTable.Get(31), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(147), ConstantTable.Get(46))),
                new FeatureResult(new FeatureSettings(FeatureSet.Lpt.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29148))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(69),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(35))),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevel.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29128))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(69),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(35))),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevel.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(29244))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(107),
                new MemoryBankWithVersion(ConstantTable.Get(40), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(145), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.MotorControl.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29200))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(67),
                new MemoryBankWithVersion(ConstantTable.Get(15), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(139), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.MtpIndoor.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29460))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(67),
                new MemoryBankWithVersion(ConstantTable.Get(45), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(139), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.MtpIndoor.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(29440))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(67),
                new MemoryBankWithVersion(ConstantTable.Get(51), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(139), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.MtpIndoor.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(29452))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(67),
                new MemoryBankWithVersion(ConstantTable.Get(82), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(139), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.MtpIndoor.FeatureId, ConstantTable.Get(10)), StringVault.LookupString(29560))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(67),
                new MemoryBankWithVersion(ConstantTable.Get(82), ConstantTable.Get(14), new MemoryBankId(ConstantTable.Get(139), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.MtpIndoor.FeatureId, ConstantTable.Get(10)), StringVault.LookupString(29560))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(27),
                new MemoryBankWithVersion(ConstantTable.Get(82), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(139), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.MtpLite.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29540))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(64),
                new MemoryBankWithVersion(ConstantTable.Get(82), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(139), ConstantTable.Get(31))),
                new FeatureResult(new FeatureSettings(FeatureSet.NtcOnLedSet.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29560))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(83),
                new MemoryBankWithVersion(ConstantTable.Get(22), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(28885))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(83),
                new MemoryBankWithVersion(ConstantTable.Get(20), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(28885))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(83),
                new MemoryBankWithVersion(ConstantTable.Get(127), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(28877))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(83),
                new MemoryBankWithVersion(ConstantTable.Get(130), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(28965))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(83),
                new MemoryBankWithVersion(ConstantTable.Get(203), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.Get(10)), StringVault.LookupString(28957))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(83),
                new MemoryBankWithVersion(ConstantTable.Get(130), ConstantTable.Get(0), new MemoryBankId((byte)ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.Get(7)), StringVault.LookupString(28965))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(83),
                new MemoryBankWithVersion(ConstantTable.Get(203), ConstantTable.Get(0), new MemoryBankId((byte)ConstantTable.Get(5))),
                new FeatureResult(new FeatureSettings(FeatureSet.OemTraceability.FeatureId, ConstantTable.Get(31)), StringVault.LookupString(28957))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(18),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(125))),
                new FeatureResult(new FeatureSettings(FeatureSet.OsGlb.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29045))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(31),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(17))),
                new FeatureResult(new FeatureSettings(FeatureSet.Welvilor.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29027))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(31),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(0), new MemoryBankId((byte)ConstantTable.Get(17))),
                new FeatureResult(new FeatureSettings(FeatureSet.Welvilor.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(29027))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(31),
                new MemoryBankWithVersion(ConstantTable.Get(80), ConstantTable.Get(14), new MemoryBankId((byte)ConstantTable.Get(17))),
                new FeatureResult(new FeatureSettings(FeatureSet.Welvilor.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(29039))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(31),
                new MemoryBankWithVersion(ConstantTable.Get(15), ConstantTable.Get(14), new MemoryBankId((byte)ConstantTable.Get(17))),
                new FeatureResult(new FeatureSettings(FeatureSet.Welvilor.FeatureId, ConstantTable.Get(10)), StringVault.LookupString(29019))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(31),
                new MemoryBankWithVersion(ConstantTable.Get(15), ConstantTable.Get(10), new MemoryBankId((byte)ConstantTable.Get(17))),
                new FeatureResult(new FeatureSettings(FeatureSet.Welvilor.FeatureId, ConstantTable.Get(7)), StringVault.LookupString(28999))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(31),
                new MemoryBankWithVersion(ConstantTable.Get(15), ConstantTable.Get(7), new MemoryBankId((byte)ConstantTable.Get(17))),
                new FeatureResult(new FeatureSettings(FeatureSet.Welvilor.FeatureId, ConstantTable.Get(31)), StringVault.LookupString(29107))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(31),
                new MemoryBankWithVersion(ConstantTable.Get(15), ConstantTable.Get(31), new MemoryBankId((byte)ConstantTable.Get(17))),
                new FeatureResult(new FeatureSettings(FeatureSet.Welvilor.FeatureId, ConstantTable.Get(4)), StringVault.LookupString(29119))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(31),
                new MemoryBankWithVersion(ConstantTable.Get(11), ConstantTable.Get(31), new MemoryBankId((byte)ConstantTable.Get(17))),
                new FeatureResult(new FeatureSettings(FeatureSet.Welvilor.FeatureId, ConstantTable.Get(6)), StringVault.LookupString(29099))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(31),
                new MemoryBankWithVersion(ConstantTable.Get(11), ConstantTable.Get(4), new MemoryBankId((byte)ConstantTable.Get(17))),
                new FeatureResult(new FeatureSettings(FeatureSet.Welvilor.FeatureId, ConstantTable.Get(6)), StringVault.LookupString(29099))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(47),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(44))),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(31771))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(47),
                new MemoryBankWithVersion(ConstantTable.Get(31), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(44))),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(31859))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(47),
                new MemoryBankWithVersion(ConstantTable.Get(31), ConstantTable.Get(14), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(44))),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(31859))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(47),
                new MemoryBankWithVersion(ConstantTable.Get(31), ConstantTable.Get(10), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(44))),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(31859))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(47),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(10), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(44))),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.Get(10)), StringVault.LookupString(31751))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(47),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(7), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(44))),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.Get(7)), StringVault.LookupString(31751))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(47),
                new MemoryBankWithVersion(ConstantTable.Get(11), ConstantTable.Get(7), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(44))),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.Get(31)), StringVault.LookupString(31871))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(47),
                new MemoryBankWithVersion(ConstantTable.Get(48), ConstantTable.Get(7), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(44))),
                new FeatureResult(new FeatureSettings(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, ConstantTable.Get(4)), StringVault.LookupString(31851))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(66),
                new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(68))),
                new FeatureResult(new FeatureSettings(FeatureSet.Lcu2070.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32196))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(25),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(21))),
                new FeatureResult(new FeatureSettings(FeatureSet.Lcu2071.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32308))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(48),
                new MemoryBankWithVersion(ConstantTable.Get(25), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(110))),
                new FeatureResult(new FeatureSettings(FeatureSet.PowerBox.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32292))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(65),
                new MemoryBankWithVersion(ConstantTable.Get(80), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(138), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.QuickLampStart.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32277))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(42),
                new MemoryBankWithVersion(ConstantTable.Get(15), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(146), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.SelfContainedEmergency.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32268))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(72),
                new MemoryBankWithVersion(ConstantTable.Get(5), ConstantTable.Get(2), new MemoryBankId(ConstantTable.Get(137), ConstantTable.Get(7))),
                new FeatureResult(new FeatureSettings(FeatureSet.SoftwareUpdate.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32363))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(86),
                new MemoryBankWithVersion(ConstantTable.Get(31), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(181))),
                new FeatureResult(new FeatureSettings(FeatureSet.SrBridgeLoadSpecification.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(32348))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(86),
                new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(181))),
                new FeatureResult(new FeatureSettings(FeatureSet.SrBridgeLoadSpecification.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(32446))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(94),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(180))),
                new FeatureResult(new FeatureSettings(FeatureSet.SrBridgeRelaySwitchedOutput.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30631))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(87),
                new MemoryBankWithVersion(ConstantTable.Get(16), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(182))),
                new FeatureResult(new FeatureSettings(FeatureSet.SrBridgeZtvOutput.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30603))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(51),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(39))),
                new FeatureResult(new FeatureSettings(FeatureSet.SrPowerSupply.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(30693))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(51),
                new MemoryBankWithVersion(ConstantTable.Get(6), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(39))),
                new FeatureResult(new FeatureSettings(FeatureSet.SrPowerSupply.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(30683))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(92),
                new MemoryBankWithVersion(ConstantTable.Get(6), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(56), ConstantTable.Get(2))),
                new FeatureResult(new FeatureSettings(FeatureSet.StepDimming.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(28721))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(49),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(51))),
                new FeatureResult(new FeatureSettings(FeatureSet.TouchAndDim.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(28709))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(49),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(51))),
                new FeatureResult(new FeatureSettings(FeatureSet.TouchAndDim.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(28697))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(49),
                new MemoryBankWithVersion(ConstantTable.Get(31), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(51))),
                new FeatureResult(new FeatureSettings(FeatureSet.TouchAndDim.FeatureId, ConstantTable.Get(14)), StringVault.LookupString(28685))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(49),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(14), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(51))),
                new FeatureResult(new FeatureSettings(FeatureSet.TouchAndDim.FeatureId, ConstantTable.Get(10)), StringVault.LookupString(29374))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(121),
                new MemoryBankWithVersion(ConstantTable.Get(19), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(148), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.TunableWhite.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29330))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(121),
                new MemoryBankWithVersion(ConstantTable.Get(77), ConstantTable.Get(0), new MemoryBankId(ConstantTable.Get(148), ConstantTable.Get(10))),
                new FeatureResult(new FeatureSettings(FeatureSet.TunableWhite.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(29319))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(98),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(184))),
                new FeatureResult(new FeatureSettings(FeatureSet.MultiConfigMode.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29436))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(125),
                new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(147), ConstantTable.Get(45))),
                new FeatureResult(new FeatureSettings(FeatureSet.TxPower.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29396))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(76),
                new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(14))),
                new FeatureResult(new FeatureSettings(FeatureSet.AocDualChannel.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29380))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(93),
                new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(11))),
                new FeatureResult(new FeatureSettings(FeatureSet.Apl.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29499))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(97),
                new MemoryBankWithVersion(ConstantTable.Get(36), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(143), ConstantTable.Get(12))),
                new FeatureResult(new FeatureSettings(FeatureSet.UART.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(29479))),
            new LayoutEntry(
                (SubCapability)ConstantTable.Get(99),
                new MemoryBankWithVersion(ConstantTable.Get(53), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(135), ConstantTable.Get(2))),
                new FeatureResult(new FeatureSettings(FeatureSet.Dipswitch.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31241)))
        };

        // A new list each call, owned by the caller; the main-table pass and GetAllLayouts both
        // build their own copy.
        return _layout;
    }

    /// <summary>
    /// Presence-only table, checked first by the occupancy/daylight pass; completing it gives the
    /// first OccupancyDaylight settings. Its first row has the same values as the dimming table's
    /// first row, and its second row differs from the dimming table's only in last location.
    /// </summary>
    private static List<LayoutEntry> GetOccupancyDaylightLayout()
    {
        // Both rows carry null results; only their keys are used, by TryGetFeature and by
        // ToVersionedSubCapabilities.
        return new List<LayoutEntry>()
        {
            new LayoutEntry((SubCapability)ConstantTable.Get(6), new MemoryBankWithVersion(ConstantTable.Get(31), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(103))), null),
            new LayoutEntry((SubCapability)ConstantTable.Get(44), new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(126))), null)
        };
    }

    /// <summary>
    /// Fallback table for the same pass, checked only when the first table is incomplete. An input
    /// holding the shared first row and this table's second row, but not the other table's second
    /// row, reaches this table and yields the other OccupancyDaylight settings value.
    /// </summary>
    private static List<LayoutEntry> GetOccupancyDaylightDimmingLayout()
    {
        // Null results again; this table only decides whether the fallback result is added.
        return new List<LayoutEntry>()
        {
            new LayoutEntry((SubCapability)ConstantTable.Get(6), new MemoryBankWithVersion(ConstantTable.Get(31), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(103))), null),
            new LayoutEntry((SubCapability)ConstantTable.Get(44), new MemoryBankWithVersion(ConstantTable.Get(44), ConstantTable.Get(5), new MemoryBankId((byte)ConstantTable.Get(126))), null)
        };
    }

    /// <summary>
    /// Four rows that must all be matched for the ActiLume mode feature to be added. All four use
    /// the same version value and differ in sub-capability and sub-bank arguments.
    /// </summary>
    private static List<LayoutEntry> GetActiLumeModeLayout()
    {
        // Each row is built with a two-part bank id on the same bank argument, and every result is
        // null.
        return new List<LayoutEntry>()
        {
            new LayoutEntry((SubCapability)ConstantTable.Get(36), new MemoryBankWithVersion(ConstantTable.Get(6), ConstantTable.Get(56), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(11))), null),
            new LayoutEntry((SubCapability)ConstantTable.Get(34), new MemoryBankWithVersion(ConstantTable.Get(7), ConstantTable.Get(56), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(12))), null),
            new LayoutEntry((SubCapability)ConstantTable.Get(40), new MemoryBankWithVersion(ConstantTable.Get(4), ConstantTable.Get(56), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(46))), null),
            new LayoutEntry((SubCapability)ConstantTable.Get(41), new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(56), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(48))), null)
        };
    }

    /// <summary>
    /// Three rows. When all three are matched, or the wired-mode table below is complete, the
    /// ActiLume wired or wireless pair of features is added.
    /// </summary>
    private static List<LayoutEntry> GetActiLumeWiredLayout()
    {
        // Every row uses a two-part bank id on the same bank argument, and each result is null.
        return new List<LayoutEntry>()
        {
            new LayoutEntry((SubCapability)ConstantTable.Get(43), new MemoryBankWithVersion(ConstantTable.Get(38), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(84))), null),
            new LayoutEntry((SubCapability)ConstantTable.Get(16), new MemoryBankWithVersion(ConstantTable.Get(52), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(85))), null),
            new LayoutEntry((SubCapability)ConstantTable.Get(17), new MemoryBankWithVersion(ConstantTable.Get(31), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(63))), null)
        };
    }

    /// <summary>
    /// Alternative to the wired table that has a different version in its first row. It is checked
    /// only when the wired table is incomplete, and both tables lead to the same outcome.
    /// </summary>
    private static List<LayoutEntry> GetActiLumeWiredModeLayout()
    {
        // The second and third rows have the same values as in the wired table, so only the first
        // row's version tells the two tables apart.
        return new List<LayoutEntry>()
        {
            new LayoutEntry((SubCapability)ConstantTable.Get(43), new MemoryBankWithVersion(ConstantTable.Get(38), ConstantTable.Get(74), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(84))), null),
            new LayoutEntry((SubCapability)ConstantTable.Get(16), new MemoryBankWithVersion(ConstantTable.Get(52), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(85))), null),
            new LayoutEntry((SubCapability)ConstantTable.Get(17), new MemoryBankWithVersion(ConstantTable.Get(31), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(63))), null)
        };
    }

    /// <summary>
    /// A single row, so one matching input entry is enough to complete it and add the scene
    /// feature.
    /// </summary>
    private static List<LayoutEntry> GetActiLumeSceneLayout()
    {
        // Its result is null; the scene feature is built in TryGetFeaturesWhichRequireScene
        // instead.
        return new List<LayoutEntry>()
        {
            new LayoutEntry((SubCapability)ConstantTable.Get(23), new MemoryBankWithVersion(ConstantTable.Get(10), ConstantTable.Get(5), new MemoryBankId(ConstantTable.Get(19), ConstantTable.Get(25))), null)
        };
    }

    /// <summary>
    /// Chooses at most one OccupancyDaylight result. The first table is tried; if it is complete,
    /// its settings are added and the dimming table is never checked, so an input completing both
    /// tables yields only the first result. Otherwise the dimming table is tried and, if complete,
    /// yields the result with the other settings value. If neither is complete, nothing is added.
    /// </summary>
    private static void TryGetLowConfidenceFeatures(List<VersionedSubCapability> versionedSubCapabilities, List<FeatureResult> features)
    {
        // TryGetFeature needs every row of the table matched, but extra unrelated entries in the
        // input do not prevent a hit.
        bool isFoundHighConfidencePower = TryGetFeature(versionedSubCapabilities, GetOccupancyDaylightLayout());
        // The else if keeps the two outcomes exclusive: the dimming table is built and checked
        // only when the first table failed.
        if (isFoundHighConfidencePower)
            features.Add(new FeatureResult(new FeatureSettings(Utility.FeatureSet.OccupancyDaylight.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31355)));
        else if (TryGetFeature(versionedSubCapabilities, GetOccupancyDaylightDimmingLayout()))
            features.Add(new FeatureResult(new FeatureSettings(Utility.FeatureSet.OccupancyDaylight.FeatureId, ConstantTable.Get(0)), StringVault.LookupString(31317)));
    }

    /// <summary>
    /// Runs three independent group checks in a fixed order. Each can add features whatever the
    /// others found, so the order only decides where their results appear in the output.
    /// </summary>
    private static void TryGetHighLevelFeaturesWhichNeedCheckOnMoreThanOneSubCapability(List<VersionedSubCapability> versionedSubCapabilities, List<FeatureResult> features)
    {
        // Adds the ActiLume mode feature when the four-row mode table is complete.
        TryGetFeaturesWhichRequireLedInfo(versionedSubCapabilities, features);
        // Adds either the wired or the wireless pair, or nothing.
        TryGetFeaturesWhichRequire(versionedSubCapabilities, features);
        // Adds the scene feature when its one-row table is matched.
        TryGetFeaturesWhichRequireScene(versionedSubCapabilities, features);
    }

    /// <summary>
    /// Adds ActiLumeMode when all four rows of the mode table are matched. Other entries in the
    /// input are ignored, and at most one feature is added per call.
    /// </summary>
    private static void TryGetFeaturesWhichRequireLedInfo(List<VersionedSubCapability> processorsSubCapabilities, List<FeatureResult> features)
    {
        // The table is rebuilt for this check alone, and its null results are never read.
        if (TryGetFeature(processorsSubCapabilities, GetActiLumeModeLayout()))
            features.Add(new FeatureResult(new FeatureSettings(Utility.FeatureSet.ActiLumeMode.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31311)));
    }

    /// <summary>
    /// Handles the wired/wireless split. It first needs the wired table or the wired-mode table to
    /// be complete; otherwise it adds nothing. It then adds two features, a general one and a mode
    /// one. It picks the wireless pair when any entry has the sub-capability tested below and the
    /// wired pair otherwise, so exactly one pair is added when a table is complete.
    /// </summary>
    private static void TryGetFeaturesWhichRequire(List<VersionedSubCapability> processorsSubCapabilities, List<FeatureResult> features)
    {
        // Kept in a variable so that the wired-mode table is built and checked only when this one
        // fails, through the short-circuit && below.
        bool isWiredLayoutFound = TryGetFeature(processorsSubCapabilities, GetActiLumeWiredLayout());
        // Returns without adding anything when neither table is complete.
        if (!isWiredLayoutFound && !TryGetFeature(processorsSubCapabilities, GetActiLumeWiredModeLayout()))
            return;

        // Looks at the sub-capability only. That entry's version and bank are ignored, and it does
        // not have to match any table row. The enum is cast to int so it can be compared with the
        // ConstantTable value.
        if (processorsSubCapabilities.Any(cap => (int)cap.SubCapability == ConstantTable.Get(71)))
        {
            // The general feature is added before the mode feature, so the two appear next to each
            // other in the output in this order.
            features.Add(new FeatureResult(new FeatureSettings(Utility.FeatureSet.ActiLumeWirelessGeneral.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31373)));
            // The mode feature's id has a StringVault suffix appended, so its settings id is not
            // the bare FeatureSet id. The wired branch appends the suffix from the same lookup.
            features.Add(new FeatureResult(new FeatureSettings(Utility.FeatureSet.ActiLumeWirelessMode.FeatureId + StringVault.LookupString(31396), ConstantTable.Get(5)), StringVault.LookupString(31376)));
        }
        else
        {
            // Wired counterpart of the general feature, used when no entry carries the
            // sub-capability tested above.
            features.Add(new FeatureResult(new FeatureSettings(Utility.FeatureSet.ActiLumeWiredGeneral.FeatureId, ConstantTable.Get(5)), StringVault.LookupString(31469)));
            // The same suffix lookup as in the wireless mode id, appended to the wired mode id.
            features.Add(new FeatureResult(new FeatureSettings(Utility.FeatureSet.ActiLumeWiredMode.FeatureId + StringVault.LookupString(31396), ConstantTable.Get(5)), StringVault.LookupString(31434)));
        }
    }

    /// <summary>
    /// Adds the ActiLume wired scene feature when any input entry matches the single row of the
    /// scene table. It is independent of the wired/wireless check, so a scene can be reported
    /// without either pair.
    /// </summary>
    private static void TryGetFeaturesWhichRequireScene(List<VersionedSubCapability> processorsSubCapabilities, List<FeatureResult> features)
    {
        // Because the table has one row, this check passes as soon as one entry carries that row's
        // key.
        if (TryGetFeature(processorsSubCapabilities, GetActiLumeSceneLayout()))
        {
            // The id is extended with a suffix taken from a different StringVault lookup than the
            // one used for the mode features.
            features.Add(new FeatureResult(new FeatureSettings(Utility.FeatureSet.ActiLumeWiredScene.FeatureId + StringVault.LookupString(31524), ConstantTable.Get(5)), StringVault.LookupString(31504)));
        }
    }

    /// <summary>
    /// Reports whether a layout is complete. Each reported entry is checked against the layout, and
    /// every row matched by some entry is counted once. The layout counts as found when that count
    /// equals the number of rows.
    /// </summary>
    private static bool TryGetFeature(List<VersionedSubCapability> versionedSubCapabilities, List<LayoutEntry> layout)
    {
        // Matched rows are collected in order, each row at most once.
        List<LayoutEntry> layoutFeatures = new List<LayoutEntry>();

        // Walks a ToList snapshot in input order, as the main-table pass does. Each entry can mark
        // at most one row.
        foreach (var cap in versionedSubCapabilities.ToList())
        {
            // Unlike the main pass's SingleOrDefault, FirstOrDefault does not throw when several
            // rows match. Only the first matching row is taken, so a later row with the same key
            // could never be marked, and a table holding such a row could never be complete.
            LayoutEntry record = layout.FirstOrDefault(x => x.SubCapability == cap.SubCapability && x.MemoryBankWithVersion.Version.Equals(cap.Version) && x.MemoryBankWithVersion.MemoryBankId.Code == cap.MemoryBankId);
            // Contains uses reference equality, since LayoutEntry has no Equals override, so an
            // entry repeated in the input marks its row only once. Example: a three-row table and
            // an input matching rows one and two, each twice, ends with two marked rows and fails.
            if (record != null && !layoutFeatures.Contains(record))
                layoutFeatures.Add(record);
        }

        // The count of distinct matched rows is compared, so the result depends on which rows
        // matched, not on how many reported entries matched.
        if (layoutFeatures.Count != layout.Count)
            return false;

        // Also reached for an empty table, since zero marked rows equals zero rows, though every
        // table passed in this file has at least one row.
        return true;
    }
}
