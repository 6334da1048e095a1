/*
 * Builds the fixed list of feature records that callers receive. Each record takes its Key and
 * Level from integer lookups through ConfigValues.GetValue, and its Label from the text that
 * StringTableLoader.LookupString returns for a numeric id. The catalog keeps no fields and stores
 * nothing between calls. Every call to BuildRecords runs all the lookups again and returns a fresh
 * list, so the records hold whatever those lookups return at the moment of the call. The records
 * are plain data holders, and nothing in the catalog depends on any other call happening first.
 */
using System.Collections.Generic;

/// <summary>
/// Static class containing the fixed list of records for this feature.
/// </summary>
internal static class FeatureRecordCatalog
{
    /// <summary>
    /// Returns a new List&lt;FeatureRecord&gt; on every call, built by a collection initializer.
    /// Callers may add, remove or edit entries without affecting the list that another call
    /// returns. The method takes no arguments, so its result depends only on what the lookups
    /// return. The cost is that each call repeats every GetValue and LookupString call, so code
    /// that needs the list often can keep one result and reuse it. If any lookup throws, the
    /// exception leaves this method and no partial list is returned, because the variable is
    /// assigned only after the whole initializer has finished.
    /// </summary>
    public static List<FeatureRecord> BuildRecords()
    {
        // Entries are added in the order written, and callers see that order when they iterate or
        // index the list. The integer passed to GetValue is an argument, not the stored Key or
        // Level itself, and one argument can feed different fields. For example, GetValue(14)
        // supplies Level for the fifth entry and Key for the seventh, so whatever GetValue returns
        // for one argument reaches every entry that passes it. One entry sets Level to the literal
        // -1 instead of a looked-up value. Nothing here checks that Keys are distinct or that
        // Levels fall in any range, so returned values are stored unchanged. Created is never
        // assigned here, so each record keeps DateTime's default, DateTime.MinValue.
        List<FeatureRecord> PossibleFormulaSelection = new List<FeatureRecord>
        {
            new FeatureRecord() { Key = ConfigValues.GetValue(2), Label = StringTableLoader.LookupString(7403), Level = ConfigValues.GetValue(10) },
            new FeatureRecord() { Key = ConfigValues.GetValue(6), Label = StringTableLoader.LookupString(7430), Level = ConfigValues.GetValue(11) },
            new FeatureRecord() { Key = ConfigValues.GetValue(3), Label = StringTableLoader.LookupString(7438), Level = ConfigValues.GetValue(12) },
            new FeatureRecord() { Key = ConfigValues.GetValue(4), Label = StringTableLoader.LookupString(7995), Level = ConfigValues.GetValue(10) },
            new FeatureRecord() { Key = ConfigValues.GetValue(13), Label = StringTableLoader.LookupString(7971), Level = ConfigValues.GetValue(14) },
            new FeatureRecord() { Key = ConfigValues.GetValue(15), Label = StringTableLoader.LookupString(7979), Level = ConfigValues.GetValue(16) },
            new FeatureRecord() { Key = ConfigValues.GetValue(14), Label = StringTableLoader.LookupString(7503), Level = ConfigValues.GetValue(17) },
            new FeatureRecord() { Key = ConfigValues.GetValue(18), Label = StringTableLoader.LookupString(7546), Level = ConfigValues.GetValue(19) },
            new FeatureRecord() { Key = ConfigValues.GetValue(9), Label = StringTableLoader.LookupString(7581), Level = ConfigValues.GetValue(13) },
            new FeatureRecord() { Key = ConfigValues.GetValue(8), Label = StringTableLoader.LookupString(7904), Level = ConfigValues.GetValue(20) },
            new FeatureRecord() { Key = ConfigValues.GetValue(21), Label = StringTableLoader.LookupString(7913), Level = ConfigValues.GetValue(1) },
            new FeatureRecord() { Key = ConfigValues.GetValue(22), Label = StringTableLoader.LookupString(7946), Level = ConfigValues.GetValue(23) },
            new FeatureRecord() { Key = ConfigValues.GetValue(24), Label = StringTableLoader.LookupString(7300), Level = ConfigValues.GetValue(25) },
            new FeatureRecord() { Key = ConfigValues.GetValue(26), Label = StringTableLoader.LookupString(7349), Level = ConfigValues.GetValue(27) },
            new FeatureRecord() { Key = ConfigValues.GetValue(28), Label = StringTableLoader.LookupString(7334), Level = ConfigValues.GetValue(29) },
            new FeatureRecord() { Key = ConfigValues.GetValue(23), Label = StringTableLoader.LookupString(8109), Level = ConfigValues.GetValue(27) },
            new FeatureRecord() { Key = ConfigValues.GetValue(30), Label = StringTableLoader.LookupString(8149), Level = ConfigValues.GetValue(1) },
            new FeatureRecord() { Key = ConfigValues.GetValue(31), Label = StringTableLoader.LookupString(8132), Level = ConfigValues.GetValue(14) },
            new FeatureRecord() { Key = ConfigValues.GetValue(32), Label = StringTableLoader.LookupString(8064), Level = ConfigValues.GetValue(10) },
            new FeatureRecord() { Key = ConfigValues.GetValue(33), Label = StringTableLoader.LookupString(8078), Level = ConfigValues.GetValue(31) },
            new FeatureRecord() { Key = ConfigValues.GetValue(34), Label = StringTableLoader.LookupString(8118), Level = ConfigValues.GetValue(20) },
            new FeatureRecord() { Key = ConfigValues.GetValue(35), Label = StringTableLoader.LookupString(7560), Level = ConfigValues.GetValue(31) },
            new FeatureRecord() { Key = ConfigValues.GetValue(36), Label = StringTableLoader.LookupString(7600), Level = ConfigValues.GetValue(37) },
            new FeatureRecord() { Key = ConfigValues.GetValue(20), Label = StringTableLoader.LookupString(7615), Level = ConfigValues.GetValue(4) },
            new FeatureRecord() { Key = ConfigValues.GetValue(38), Label = StringTableLoader.LookupString(8140), Level = ConfigValues.GetValue(36) },
            new FeatureRecord() { Key = ConfigValues.GetValue(39), Label = StringTableLoader.LookupString(8184), Level = ConfigValues.GetValue(35) },
            new FeatureRecord() { Key = ConfigValues.GetValue(40), Label = StringTableLoader.LookupString(8167), Level = ConfigValues.GetValue(41) },
            new FeatureRecord() { Key = ConfigValues.GetValue(42), Label = StringTableLoader.LookupString(7376), Level = ConfigValues.GetValue(43) },
            new FeatureRecord() { Key = ConfigValues.GetValue(44), Label = StringTableLoader.LookupString(7372), Level = ConfigValues.GetValue(33) },
            new FeatureRecord() { Key = ConfigValues.GetValue(45), Label = StringTableLoader.LookupString(7422), Level = ConfigValues.GetValue(46) },
            new FeatureRecord() { Key = ConfigValues.GetValue(47), Label = StringTableLoader.LookupString(7592), Level = ConfigValues.GetValue(35) },
            new FeatureRecord() { Key = ConfigValues.GetValue(48), Label = StringTableLoader.LookupString(7632), Level = ConfigValues.GetValue(41) },
            new FeatureRecord() { Key = ConfigValues.GetValue(49), Label = StringTableLoader.LookupString(7618), Level = ConfigValues.GetValue(14) },
            new FeatureRecord() { Key = ConfigValues.GetValue(50), Label = StringTableLoader.LookupString(7811), Level = ConfigValues.GetValue(49) },
            new FeatureRecord() { Key = ConfigValues.GetValue(51), Label = StringTableLoader.LookupString(7862), Level = ConfigValues.GetValue(52) },
            new FeatureRecord() { Key = ConfigValues.GetValue(53), Label = StringTableLoader.LookupString(7854), Level = ConfigValues.GetValue(46) },
            new FeatureRecord() { Key = ConfigValues.GetValue(54), Label = StringTableLoader.LookupString(8056), Level = ConfigValues.GetValue(51) },
            new FeatureRecord() { Key = ConfigValues.GetValue(55), Label = StringTableLoader.LookupString(8085), Level = ConfigValues.GetValue(54) },
            new FeatureRecord() { Key = ConfigValues.GetValue(56), Label = StringTableLoader.LookupString(8089), Level = ConfigValues.GetValue(26) },
            new FeatureRecord() { Key = ConfigValues.GetValue(16), Label = StringTableLoader.LookupString(8019), Level = ConfigValues.GetValue(15) },
            new FeatureRecord() { Key = ConfigValues.GetValue(25), Label = StringTableLoader.LookupString(8008), Level = ConfigValues.GetValue(57) },
            new FeatureRecord() { Key = ConfigValues.GetValue(58), Label = StringTableLoader.LookupString(8055), Level = ConfigValues.GetValue(50) },
            new FeatureRecord() { Key = ConfigValues.GetValue(59), Label = StringTableLoader.LookupString(7899), Level = ConfigValues.GetValue(22) },
            new FeatureRecord() { Key = ConfigValues.GetValue(60), Label = StringTableLoader.LookupString(7920), Level = ConfigValues.GetValue(42) },
            new FeatureRecord() { Key = ConfigValues.GetValue(61), Label = StringTableLoader.LookupString(7875), Level = ConfigValues.GetValue(62) },
            new FeatureRecord() { Key = ConfigValues.GetValue(63), Label = StringTableLoader.LookupString(7624), Level = ConfigValues.GetValue(64) },
            new FeatureRecord() { Key = ConfigValues.GetValue(65), Label = StringTableLoader.LookupString(7671), Level = ConfigValues.GetValue(66) },
            new FeatureRecord() { Key = ConfigValues.GetValue(37), Label = StringTableLoader.LookupString(7672), Level = ConfigValues.GetValue(59) },
            new FeatureRecord() { Key = ConfigValues.GetValue(67), Label = StringTableLoader.LookupString(8175), Level = ConfigValues.GetValue(15) },
            new FeatureRecord() { Key = ConfigValues.GetValue(68), Label = StringTableLoader.LookupString(7171), Level = ConfigValues.GetValue(52) },
            new FeatureRecord() { Key = ConfigValues.GetValue(69), Label = StringTableLoader.LookupString(7218), Level = ConfigValues.GetValue(70) },
            new FeatureRecord() { Key = ConfigValues.GetValue(71), Label = StringTableLoader.LookupString(7481), Level = ConfigValues.GetValue(40) },
            new FeatureRecord() { Key = ConfigValues.GetValue(72), Label = StringTableLoader.LookupString(7469), Level = ConfigValues.GetValue(73) },
            new FeatureRecord() { Key = ConfigValues.GetValue(74), Label = StringTableLoader.LookupString(7517), Level = ConfigValues.GetValue(2) },
            new FeatureRecord() { Key = ConfigValues.GetValue(75), Label = StringTableLoader.LookupString(7225), Level = ConfigValues.GetValue(23) },
            new FeatureRecord() { Key = ConfigValues.GetValue(76), Label = StringTableLoader.LookupString(7208), Level = ConfigValues.GetValue(26) },
            new FeatureRecord() { Key = ConfigValues.GetValue(77), Label = StringTableLoader.LookupString(7261), Level = -1 },
            new FeatureRecord() { Key = ConfigValues.GetValue(78), Label = StringTableLoader.LookupString(7233), Level = ConfigValues.GetValue(34) },
            new FeatureRecord() { Key = ConfigValues.GetValue(79), Label = StringTableLoader.LookupString(7295), Level = ConfigValues.GetValue(45) },
            new FeatureRecord() { Key = ConfigValues.GetValue(80), Label = StringTableLoader.LookupString(7272), Level = ConfigValues.GetValue(66) },
            new FeatureRecord() { Key = ConfigValues.GetValue(81), Label = StringTableLoader.LookupString(6673), Level = ConfigValues.GetValue(32) },
            new FeatureRecord() { Key = ConfigValues.GetValue(82), Label = StringTableLoader.LookupString(6661), Level = ConfigValues.GetValue(83) },
        };

        // The caller receives the list itself rather than a read-only view, so any change the
        // caller makes affects only this copy. Each Label in it is the string LookupString
        // returned while the list was being built. A later change in what LookupString returns for
        // the same id does not reach records already in this list. In the same way, Key and Level
        // keep the integers read during the build until the caller changes them through their
        // setters.
        return PossibleFormulaSelection;
    }
}
