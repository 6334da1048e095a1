/*
 * Translates a list of DriverFeature values into a list of SubCapability values and strips each
 * translated feature from the caller's list. CollectSubCapabilities checks for null, then runs
 * AdaptComplex, which turns two specific feature pairs into one sub-capability each, and then
 * ConvertFromDict, which looks up the remaining features in a table built by CreateDictionary.
 * Both steps append to the same output list and remove from the same input list, so the order of
 * the two calls decides which rule consumes a feature. Every enum value comes from
 * ConstantTable.aaw by index and is cast to DriverFeature or SubCapability.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CapabilitiesModule;

/// <summary>
/// We need something to convert the Capabilities coming from API to the SubCapabilities
/// </summary>
internal static class CapabilityMapper
{
    /// <summary>
    /// Convert from a list of capabilities to a list of subCapabilities
    /// </summary>
    internal static List<SubCapability> CollectSubCapabilities(List<DriverFeature> capabilities)
    {
        // A null list is rejected before any work is done; an empty list passes through and yields
        // an empty result.
        if (capabilities == null)
        {
            throw new ArgumentNullException("Capabilities can null be null");
        }
        // Both helpers append to this list, so pair results come first, followed by dictionary
        // results in the order the features appear in the input.
        List<SubCapability> subCapabilities = new List<SubCapability>();
        // This call must come before ConvertFromDict. The feature from aaw(25) is also a
        // dictionary key, so if the lookup ran first it would map that feature alone to aaw(67)
        // and remove it, and the pair with aaw(26) could never match.
        AdaptComplex(capabilities, subCapabilities);
        ConvertFromDict(capabilities, subCapabilities);
        // The caller's list is changed as well. After return it holds only the features that
        // neither step matched, such as aaw(17) when aaw(23) is absent, since neither of them is a
        // dictionary key.
        return subCapabilities;
        
    }

    /// <summary>
    /// There are a few Capabilities that can't be converted using out dictionary.
    /// </summary>
    private static void AdaptComplex(List<DriverFeature> capabilities, List<SubCapability> subCapabilities)
    {
        // Both features of a pair must be present; a single one is left for the dictionary step or
        // stays unmapped. Example: input {aaw(17), aaw(23), aaw(14)} adds aaw(24) here and leaves
        // {aaw(14)}, which the lookup then turns into aaw(28).
        if (capabilities.Contains((DriverFeature)ConstantTable.aaw(17)) && capabilities.Contains((DriverFeature)ConstantTable.aaw(23)))
        {
            // The combined sub-capability is appended first, and the removals below are what keep
            // these two features out of the dictionary step.
            subCapabilities.Add((SubCapability)ConstantTable.aaw(24));
            // List.Remove drops only the first match, so if a feature of the pair appears twice,
            // one copy stays in the input and passes on to ConvertFromDict.
            capabilities.Remove((DriverFeature)ConstantTable.aaw(17));
            capabilities.Remove((DriverFeature)ConstantTable.aaw(23));
        }
        // The second pair is checked independently of the first, so both pairs can fire in one
        // call, and the output then starts with aaw(24) followed by aaw(27).
        if (capabilities.Contains((DriverFeature)ConstantTable.aaw(25)) && capabilities.Contains((DriverFeature)ConstantTable.aaw(26)))
        {
            subCapabilities.Add((SubCapability)ConstantTable.aaw(27));
            capabilities.Remove((DriverFeature)ConstantTable.aaw(25));
            capabilities.Remove((DriverFeature)ConstantTable.aaw(26));
        }
    }

    /// <summary>
    /// Looks up each remaining feature in the table and moves matches from the input list to the
    /// output; features without an entry are skipped and stay in the input.
    /// </summary>
    private static void ConvertFromDict(List<DriverFeature> capabilities, List<SubCapability> subCapabilities)
    {
        // The table is built anew on every call, so an edit in CreateDictionary takes effect on
        // the next call with nothing cached to clear.
        Dictionary<DriverFeature, List<SubCapability>> dictionary = CreateDictionary();

        // The loop iterates over a copy because it removes items from capabilities, and
        // enumerating the live List<T> while removing would throw InvalidOperationException.
        // Because of the copy, a feature listed twice is visited twice, adding its
        // sub-capabilities twice and removing both occurrences.
        foreach (DriverFeature item in capabilities.ToList())
        {
            // An unknown feature is not an error; it simply remains in the input list.
            if (!dictionary.ContainsKey(item))
            {
                continue;
            }
            // AddRange appends the mapped entries in their listed order, so one feature can
            // contribute several sub-capabilities, and the output is never deduplicated.
            subCapabilities.AddRange(dictionary[item]);
            // Only the first occurrence is removed here; a second occurrence is handled on its own
            // iteration of the copy.
            capabilities.Remove(item);
        }
    }

    /// <summary>
    /// Builds the one-to-many table from DriverFeature to SubCapability. Each key goes in through
    /// Dictionary.Add, so if two index expressions cast to the same DriverFeature, Add throws
    /// ArgumentException and every call to CollectSubCapabilities fails.
    /// </summary>
    private static Dictionary<DriverFeature, List<SubCapability>> CreateDictionary()
    {
        Dictionary<DriverFeature, List<SubCapability>> dictionary = new Dictionary<DriverFeature, List<SubCapability>>();
        // Each value is a list even for a single mapping, so single and multi-valued entries share
        // the same AddRange path in ConvertFromDict.
        dictionary.Add((DriverFeature)ConstantTable.aaw(14), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(28) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(0), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(29) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(7), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(30) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(31), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(32) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(10), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(33) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(34), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(35) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(36), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(37) });
        // One feature expands to six sub-capabilities, which are appended to the output in this
        // order.
        dictionary.Add((DriverFeature)ConstantTable.aaw(6), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(38), (SubCapability)ConstantTable.aaw(36), (SubCapability)ConstantTable.aaw(34), (SubCapability)ConstantTable.aaw(39), (SubCapability)ConstantTable.aaw(40), (SubCapability)ConstantTable.aaw(41) });
        // Four sub-capabilities for one feature. Because the output is not deduplicated, any of
        // them that another matched feature also produces will appear twice.
        dictionary.Add((DriverFeature)ConstantTable.aaw(42), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(43), (SubCapability)ConstantTable.aaw(16), (SubCapability)ConstantTable.aaw(17), (SubCapability)ConstantTable.aaw(23) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(44), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(45) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(46), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(47) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(48), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(49) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(45), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(50) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(51), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(52) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(53), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(54) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(35), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(55) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(24), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(56) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(56), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(57) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(58), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(59) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(60), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(5) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(61), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(58) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(62), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(60) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(63), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(61) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(64), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(65) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(66), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(62) });
        // The key aaw(25) is also the first half of the second pair in AdaptComplex. This entry is
        // reached only when aaw(26) is absent, or when aaw(25) appears more than once so that a
        // copy survives the pair removal.
        dictionary.Add((DriverFeature)ConstantTable.aaw(25), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(67) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(68), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(22) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(37), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(69) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(28), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(70) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(55), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(71) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(59), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(72) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(21), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(20) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(73), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(0) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(74), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(14) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(75), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(10) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(18), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(7) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(22), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(31) });
        // Two sub-capabilities from one feature, appended in this order.
        dictionary.Add((DriverFeature)ConstantTable.aaw(76), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(12), (SubCapability)ConstantTable.aaw(46) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(71), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(48) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(77), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(6) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(78), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(44) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(79), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(80) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(81), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(15) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(52), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(53) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(47), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(82) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(32), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(83) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(40), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(84) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(41), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(85) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(39), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(63) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(20), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(9) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(86), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(64) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(43), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(66) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(16), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(25) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(49), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(68) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(87), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(21) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(88), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(73) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(89), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(74) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(90), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(75) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(91), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(18) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(54), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(92) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(93), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(94) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(95), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(86) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(96), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(87) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(97), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(88) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(98), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(11) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(99), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(89) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(100), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(101) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(102), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(103) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(104), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(105) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(106), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(107) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(108), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(1) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(109), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(110) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(29), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(51) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(111), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(26) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(27), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(112) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(84), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(113) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(114), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(42) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(115), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(77) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(116), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(78) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(117), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(118) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(119), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(79) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(120), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(121) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(122), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(123) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(124), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(125) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(103), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(81) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(126), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(127) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(1), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(19) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(110), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(91) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(9), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(128) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(101), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(129) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(105), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(90) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(83), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(98) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(130), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(76) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(131), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(126) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(132), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(93) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(133), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(95) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(134), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(96) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(135), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(97) });
        dictionary.Add((DriverFeature)ConstantTable.aaw(107), new List<SubCapability>() { (SubCapability)ConstantTable.aaw(99) });
        // The returned table belongs to this call alone; ConvertFromDict reads it during one pass
        // and then drops it.
        return dictionary;
    }
}
