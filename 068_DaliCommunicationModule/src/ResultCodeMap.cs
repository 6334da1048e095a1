/*
 * Holds a process-wide lookup table from strings to integers, filled once when the class is first
 * used. Every key comes from EmbeddedCodeLoader.LookupString, and every entry added here maps to
 * the same value, NumericConstants.td(3). Callers reach the table only through CodeTable.
 */
using System;
using System.Collections.Generic;

internal static class ResultCodeMap
{
    #region Private Fields

    /// <summary>
    /// Created with the default comparer, so key lookups are ordinal and case-sensitive; a key that
    /// differs only in letter case is not found.
    /// </summary>
    private static readonly Dictionary<String, int> _propertySupport = new Dictionary<string, int>();

    #endregion Private Fields

    #region Internal Properties

    /// <summary>
    /// Returns the live dictionary itself, so any Add or Remove done by a caller changes the table
    /// seen by every other user of the class.
    /// </summary>
    internal static Dictionary<String, Int32> CodeTable { get { return _propertySupport; } }

    #endregion Internal Properties

    #region Private Methods

    /// <summary>
    /// Dictionary.Add throws ArgumentException if two lookups return the same string and
    /// ArgumentNullException for a null key, so each looked-up key must be distinct and non-null.
    /// </summary>
    private static void AddSupportedChipTypes()
    {
        // Each entry stores td(3) as its value, so a hit in the table gives the same number
        // whichever key matched.
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(14876), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15156), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15115), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15576), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15414), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15201), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15219), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15604), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15565), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15173), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15191), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15830), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15649), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15193), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15540), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15484), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15424), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15802), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15758), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15460), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15464), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15762), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15846), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(14940), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15264), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15850), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15871), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15285), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15238), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(14964), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(14969), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15299), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15324), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15243), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15336), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15544), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15505), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15444), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15779), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15808), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15821), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15366), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15363), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15372), NumericConstants.td(3));
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15376), NumericConstants.td(3));
        // Last of 46 entries; a new key must not repeat any string already added above, or the
        // static constructor fails.
        _propertySupport.Add(EmbeddedCodeLoader.LookupString(15679), NumericConstants.td(3));
    }

    #endregion Private Methods

    #region Static Constructors

    /// <summary>
    /// The runtime runs this once, before the first access to CodeTable, so readers never see a
    /// partly filled table.
    /// </summary>
    static ResultCodeMap()
    {
        // An exception thrown here surfaces as TypeInitializationException, and every later access
        // to the class fails with it for the life of the process.
        AddSupportedChipTypes();
    }

    #endregion Static Constructors
}
