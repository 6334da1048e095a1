/*
 * Builds an ordered list of BankEntry records that callers fetch through
 * IRecordProvider.GetRecords. PropertyListBuilder calls nine hook methods in a fixed order, and
 * each hook may append entries to one shared list. Subclasses override single hooks. In the
 * inheritance chains, each override calls the base hook first and then adds its own
 * index-to-parameter pairs, so an IndexedBankEntry's map grows step by step down the chain. The
 * byte-1 and curve entries run their extension hook before being appended, so every added pair is
 * in the map before the entry joins the list.
 */
using System.Collections.Generic;

/// <summary>
/// Only the core, byte-1 and region hooks add anything here; the rest are empty, so a plain
/// instance yields five entries: three core entries, one byte-1 entry and one byte-0 region entry.
/// </summary>
internal class PropertyListBuilder : IRecordProvider {
    /// <summary>
    /// Each call runs BuildProperties afresh, so every caller receives a newly built list.
    /// </summary>
    public List<BankEntry> GetRecords() {
        return BuildProperties();
    }

    protected virtual List<BankEntry> BuildProperties() {
        // This list is the only state the hooks share. Its final order is the call order below, so
        // a subclass's trailer and curve entries sit between the byte-1 entry and the region
        // entry.
        List<BankEntry> E = new List<BankEntry>();
        AddCoreProperties(E);
        AddBasicOptions(E);
        AddSpareProperties(E);
        AddLegacyProperties(E);
        AddExtraProperty(E);
        AddTrailerProperty(E);
        AddCurveProperties(E);
        AddRegionOptions(E);
        AddPlaceholderProperties(E);
        return E;
    }

    /// <summary>
    /// Adds three PropertyEntry records, each built from a parameter cast and two further
    /// ConstantTable.aaw values.
    /// </summary>
    protected virtual void AddCoreProperties(List<BankEntry> propertyData) {
        BankEntry primaryProperty = new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(15), ConstantTable.aaw(10), ConstantTable.aaw(5));
        {
            BankEntry RS = new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(12), ConstantTable.aaw(4), ConstantTable.aaw(0));
            BankEntry RE = new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(11), ConstantTable.aaw(7), ConstantTable.aaw(0));
            {
                // The list gets these in the order primary, RE, RS, which differs from the order
                // they were created. Anything that reads the list by position sees RE before RS.
                propertyData.Add(primaryProperty);
                propertyData.Add(RE);
                propertyData.Add(RS);
            }
        }
    }

    protected virtual void AddBasicOptions(List<BankEntry> propertyData) {
        // The four fixed pairs go in first, and AddByte1Options then sees the entry already
        // holding them. With CurveSelectionOptions, the map's aaw keys end up as 2, 5, 0, 14, then
        // 10 from ProductByte1Options, then 7.
        IndexedBankEntry productOptionsByte1 = new IndexedBankEntry(ConstantTable.aaw(44));
        productOptionsByte1.IndexMap.Add(ConstantTable.aaw(2), (ConfigurationParameter)ConstantTable.aaw(30));
        productOptionsByte1.IndexMap.Add(ConstantTable.aaw(5), (ConfigurationParameter)ConstantTable.aaw(70));
        productOptionsByte1.IndexMap.Add(ConstantTable.aaw(0), (ConfigurationParameter)ConstantTable.aaw(41));
        productOptionsByte1.IndexMap.Add(ConstantTable.aaw(14), (ConfigurationParameter)ConstantTable.aaw(39));
        AddByte1Options(productOptionsByte1);
        propertyData.Add(productOptionsByte1);
    }

    /// <summary>
    /// Empty extension point for the byte-1 map. Overrides call base first so that pairs added by
    /// ancestors come before their own.
    /// </summary>
    protected virtual void AddByte1Options(IndexedBankEntry productOptionsByte1) {
    }

    /// <summary>
    /// Empty root of the byte-3 chain that RegionByte3Options and its subclasses build on.
    /// </summary>
    protected virtual void AddByte3Options(IndexedBankEntry productOptionsByte3) {
    }

    protected virtual void AddSpareProperties(List<BankEntry> propertyData) {
    }

    protected virtual void AddRegionOptions(List<BankEntry> propertyData) {
        // Builds the byte-0 entry with eight pairs whose aaw keys run 2, 5, 0, 14, 10, 7, 31, 4.
        // The byte-1 and byte-3 chains draw their keys from this same sequence.
        IndexedBankEntry productOptionsByte0 = new IndexedBankEntry(ConstantTable.aaw(37));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(2), (ConfigurationParameter)ConstantTable.aaw(67));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(5), (ConfigurationParameter)ConstantTable.aaw(62));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(0), (ConfigurationParameter)ConstantTable.aaw(22));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(14), (ConfigurationParameter)ConstantTable.aaw(20));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(10), (ConfigurationParameter)ConstantTable.aaw(27));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(7), (ConfigurationParameter)ConstantTable.aaw(83));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(31), (ConfigurationParameter)ConstantTable.aaw(84));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(4), (ConfigurationParameter)ConstantTable.aaw(85));
        propertyData.Add(productOptionsByte0);
    }

    protected virtual void AddLegacyProperties(List<BankEntry> propertyData) {
    }

    protected virtual void AddExtraProperty(List<BankEntry> propertyData) {
    }

    protected virtual void AddTrailerProperty(List<BankEntry> propertyData) {
    }

    protected virtual void AddCurveProperties(List<BankEntry> propertyData) {
    }

    protected virtual void AddPlaceholderProperties(List<BankEntry> propertyData) {
    }
}
internal class RegionOptionsBuilder : DetailOptionsProfile {
    /// <summary>
    /// Adds the same eight pairs as the PropertyListBuilder version. It does not call base, so only
    /// this override's entry is appended for the region slot.
    /// </summary>
    protected override void AddRegionOptions(List<BankEntry> propertyData) {
        IndexedBankEntry productOptionsByte0 = new IndexedBankEntry(ConstantTable.aaw(37));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(2), (ConfigurationParameter)ConstantTable.aaw(67));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(5), (ConfigurationParameter)ConstantTable.aaw(62));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(0), (ConfigurationParameter)ConstantTable.aaw(22));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(14), (ConfigurationParameter)ConstantTable.aaw(20));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(10), (ConfigurationParameter)ConstantTable.aaw(27));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(7), (ConfigurationParameter)ConstantTable.aaw(83));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(31), (ConfigurationParameter)ConstantTable.aaw(84));
        productOptionsByte0.IndexMap.Add(ConstantTable.aaw(4), (ConfigurationParameter)ConstantTable.aaw(85));
        propertyData.Add(productOptionsByte0);
    }
}
internal class ExtendedByte3Options : ProductByte3Options {
    protected override void AddByte3Options(IndexedBankEntry productOptionsByte3) {
        // Running the chain first gives a final map with aaw keys 14, 10, 7 from
        // RegionByte3Options, then 31 from ProductByte3Options, then 4 here.
        base.AddByte3Options(productOptionsByte3);
        productOptionsByte3.IndexMap.Add(ConstantTable.aaw(4), (ConfigurationParameter)ConstantTable.aaw(52));
    }
}
internal class ProductByte3Options : RegionByte3Options {
    protected override void AddByte3Options(IndexedBankEntry productOptionsByte3) {
        // The RegionByte3Options pairs are added first, so key aaw(31) follows keys 14, 10 and 7.
        base.AddByte3Options(productOptionsByte3);
        productOptionsByte3.IndexMap.Add(ConstantTable.aaw(31), (ConfigurationParameter)ConstantTable.aaw(204));
    }
}
internal class RegionByte3Options : RegionOptionsBuilder {
    protected override void AddByte3Options(IndexedBankEntry productOptionsByte3) {
        // Starts from the empty base hook, so these three pairs, keyed aaw(14), aaw(10) and
        // aaw(7), open the byte-3 map.
        base.AddByte3Options(productOptionsByte3);
        productOptionsByte3.IndexMap.Add(ConstantTable.aaw(14), (ConfigurationParameter)ConstantTable.aaw(29));
        productOptionsByte3.IndexMap.Add(ConstantTable.aaw(10), (ConfigurationParameter)ConstantTable.aaw(50));
        productOptionsByte3.IndexMap.Add(ConstantTable.aaw(7), (ConfigurationParameter)ConstantTable.aaw(32));
    }
}
internal class ProductByte1Options : PropertyListBuilder {
    protected override void AddByte1Options(IndexedBankEntry productOptionsByte1) {
        // Adds one pair keyed aaw(10) after the four pairs that AddBasicOptions already placed.
        base.AddByte1Options(productOptionsByte1);
        productOptionsByte1.IndexMap.Add(ConstantTable.aaw(10), (ConfigurationParameter)ConstantTable.aaw(49));
    }
}
internal class CurveSelectionOptions : ProductByte1Options {
    protected override void AddByte1Options(IndexedBankEntry productOptionsByte1) {
        // ProductByte1Options adds its aaw(10) pair first, and key aaw(7) then becomes the sixth
        // and last byte-1 pair.
        base.AddByte1Options(productOptionsByte1);
        productOptionsByte1.IndexMap.Add(ConstantTable.aaw(7), (ConfigurationParameter)ConstantTable.aaw(54));
    }

    protected override void AddTrailerProperty(List<BankEntry> propertyData) {
        // Fills the trailer slot, which BuildProperties calls after the extra-property hook and
        // before the curve hook.
        BankEntry ceiling_light_line_failure_threshold__INT16_4_2 = new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(55), ConstantTable.aaw(80), ConstantTable.aaw(5));
        propertyData.Add(ceiling_light_line_failure_threshold__INT16_4_2);
    }

    protected override void AddCurveProperties(List<BankEntry> propertyData) {
        // Builds a second indexed entry with three pairs keyed aaw(2), aaw(5) and aaw(0).
        // AddCurveSelectionOptions can extend it before it is appended, and it lands just before
        // the region entry.
        IndexedBankEntry oneToTenVoltCurveSelectionOptionsByte = new IndexedBankEntry(ConstantTable.aaw(15));
        oneToTenVoltCurveSelectionOptionsByte.IndexMap.Add(ConstantTable.aaw(2), (ConfigurationParameter)ConstantTable.aaw(69));
        oneToTenVoltCurveSelectionOptionsByte.IndexMap.Add(ConstantTable.aaw(5), (ConfigurationParameter)ConstantTable.aaw(33));
        oneToTenVoltCurveSelectionOptionsByte.IndexMap.Add(ConstantTable.aaw(0), (ConfigurationParameter)ConstantTable.aaw(43));
        AddCurveSelectionOptions(oneToTenVoltCurveSelectionOptionsByte);
        propertyData.Add(oneToTenVoltCurveSelectionOptionsByte);
    }

    /// <summary>
    /// Empty extension point. Anything added here is in the curve map before the entry joins the
    /// list.
    /// </summary>
    protected virtual void AddCurveSelectionOptions(IndexedBankEntry oneToTenVoltCurveSelectionOptionsByte) {
    }
}
internal class ProductByte2Options : ProductOptionsProfile {
    protected override void AddExtendedOptions(IndexedBankEntry productOptionsByte2) {
        // Calling base first means these four pairs, keyed aaw 0, 14, 10 and 7, follow whatever
        // ProductOptionsProfile's version adds.
        base.AddExtendedOptions(productOptionsByte2);
        productOptionsByte2.IndexMap.Add(ConstantTable.aaw(0), (ConfigurationParameter)ConstantTable.aaw(56));
        productOptionsByte2.IndexMap.Add(ConstantTable.aaw(14), (ConfigurationParameter)ConstantTable.aaw(57));
        productOptionsByte2.IndexMap.Add(ConstantTable.aaw(10), (ConfigurationParameter)ConstantTable.aaw(72));
        productOptionsByte2.IndexMap.Add(ConstantTable.aaw(7), (ConfigurationParameter)ConstantTable.aaw(59));
    }

    protected override void AddExtraProperty(List<BankEntry> propertyData) {
        // Appends one PropertyEntry built from three ConstantTable.aaw values to the shared list.
        BankEntry RS485_microcontroller_picdem_conformance_verifier_diagnostic_test_eliminator_device_or_friendlification_coordinator_enumeration_of_attribute_of_component_of_entity_in_area_of_vehicle_of_test_suite_of_system_of_test_of_firmware_of_microcontroller_of_board_of_target_of_device_address_code = new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(65), ConstantTable.aaw(53), ConstantTable.aaw(5));
        propertyData.Add(RS485_microcontroller_picdem_conformance_verifier_diagnostic_test_eliminator_device_or_friendlification_coordinator_enumeration_of_attribute_of_component_of_entity_in_area_of_vehicle_of_test_suite_of_system_of_test_of_firmware_of_microcontroller_of_board_of_target_of_device_address_code);
    }
}
