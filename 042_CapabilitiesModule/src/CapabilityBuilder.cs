/*
 * Supplies two fixed tables built from ConstantTable lookups: GetItems yields address entries that
 * each carry a list of driver features, and GetRecords yields indexed bank entries that map keys
 * to configuration parameters. Each call builds a new list by running protected virtual adders in
 * a set order, so a subclass can replace one entry without touching the rest. The adders share no
 * fields, and each overload is picked by the element type of the list it receives.
 */
using CommLayerInterface;
using System.Collections.Generic;
using Utility;

internal class CapabilityBuilder : IItemProvider, IRecordProvider {
    public List<AddressEntry> GetItems() {
        return BuildCapabilities();
    }

    public List<BankEntry> GetRecords() {
        return BuildPropertyData();
    }

    /// <summary>
    /// Runs the five address-entry adders in this order, so the result has five entries in that
    /// order unless a subclass override adds more or fewer.
    /// </summary>
    protected virtual List<AddressEntry> BuildCapabilities() {
        List<AddressEntry> propertyData = new List<AddressEntry>();

        AddPrimaryCapability(propertyData);
        AddSecondaryCapability(propertyData);
        AddMinimalCapability(propertyData);
        AddAuxiliaryCapability(propertyData);
        AddCompactCapability(propertyData);

        return propertyData;
    }

    /// <summary>
    /// Only three capability kinds get a record; the minimal and compact ones exist in GetItems
    /// alone. Passing a List&lt;BankEntry&gt; makes the compiler pick the record overloads.
    /// </summary>
    protected virtual List<BankEntry> BuildPropertyData() {
        List<BankEntry> propertyData = new List<BankEntry>();

        AddPrimaryCapability(propertyData);
        AddSecondaryCapability(propertyData);
        AddAuxiliaryCapability(propertyData);

        return propertyData;
    }

    /// <summary>
    /// Keyed by the same ConstantTable argument, 10, as the primary record, and lists eight
    /// features in the written order.
    /// </summary>
    protected virtual void AddPrimaryCapability(List<AddressEntry> capabilityBytes) {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(10)) {
            Capabilities = new List<DriverFeature> {
                (DriverFeature)ConstantTable.aaw(5),
                (DriverFeature)ConstantTable.aaw(14),
                (DriverFeature)ConstantTable.aaw(10),
                (DriverFeature)ConstantTable.aaw(7),
                (DriverFeature)ConstantTable.aaw(31),
                (DriverFeature)ConstantTable.aaw(4),
                (DriverFeature)ConstantTable.aaw(6),
                (DriverFeature)ConstantTable.aaw(44),
            }
        });
    }

    protected virtual void AddPrimaryCapability(List<BankEntry> propertyData) {
        IndexedBankEntry primaryData = new IndexedBankEntry(ConstantTable.aaw(10));

        // The primary record holds just one mapping, using argument 14 for both key and parameter.
        primaryData.IndexMap.Add(ConstantTable.aaw(14), (ConfigurationParameter)ConstantTable.aaw(14));

        propertyData.Add(primaryData);
    }

    protected virtual void AddSecondaryCapability(List<BankEntry> propertyData) {
        IndexedBankEntry secondaryData = new IndexedBankEntry(ConstantTable.aaw(31));

        // Each parameter argument reappears as the next key: 2 maps to 10, 10 to 7, 7 to 31, 31 to
        // 4, 4 to 6.
        secondaryData.IndexMap.Add(ConstantTable.aaw(2), (ConfigurationParameter)ConstantTable.aaw(10));
        secondaryData.IndexMap.Add(ConstantTable.aaw(10), (ConfigurationParameter)ConstantTable.aaw(7));
        secondaryData.IndexMap.Add(ConstantTable.aaw(7), (ConfigurationParameter)ConstantTable.aaw(31));
        secondaryData.IndexMap.Add(ConstantTable.aaw(31), (ConfigurationParameter)ConstantTable.aaw(4));
        secondaryData.IndexMap.Add(ConstantTable.aaw(4), (ConfigurationParameter)ConstantTable.aaw(6));

        propertyData.Add(secondaryData);
    }

    protected virtual void AddAuxiliaryCapability(List<BankEntry> propertyData) {
        // Uses argument 80, the same as the auxiliary address entry, so both entries are built
        // from the same lookup.
        IndexedBankEntry tertiaryData = new IndexedBankEntry(ConstantTable.aaw(80));

        tertiaryData.IndexMap.Add(ConstantTable.aaw(14), (ConfigurationParameter)ConstantTable.aaw(5));
        tertiaryData.IndexMap.Add(ConstantTable.aaw(31), (ConfigurationParameter)ConstantTable.aaw(0));

        propertyData.Add(tertiaryData);
    }

    protected virtual void AddSecondaryCapability(List<AddressEntry> capabilityBytes) {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(31)) {
            Capabilities = new List<DriverFeature> {
                (DriverFeature)ConstantTable.aaw(80),
                (DriverFeature)ConstantTable.aaw(15),
                (DriverFeature)ConstantTable.aaw(11),
                (DriverFeature)ConstantTable.aaw(12),
                (DriverFeature)ConstantTable.aaw(46),
                (DriverFeature)ConstantTable.aaw(48),
                (DriverFeature)ConstantTable.aaw(45),
                (DriverFeature)ConstantTable.aaw(51),
            }
        });
    }

    /// <summary>
    /// A single-feature entry with no matching record in BuildPropertyData.
    /// </summary>
    protected virtual void AddMinimalCapability(List<AddressEntry> capabilityBytes) {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(6)) {
            Capabilities = new List<DriverFeature> {
                (DriverFeature)ConstantTable.aaw(82),
            }
        });
    }

    protected virtual void AddAuxiliaryCapability(List<AddressEntry> capabilityBytes) {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(80)) {
            Capabilities = new List<DriverFeature> {
                (DriverFeature)ConstantTable.aaw(53),
                (DriverFeature)ConstantTable.aaw(35),
                (DriverFeature)ConstantTable.aaw(37),
                (DriverFeature)ConstantTable.aaw(30),
                (DriverFeature)ConstantTable.aaw(70),
                (DriverFeature)ConstantTable.aaw(28),
                (DriverFeature)ConstantTable.aaw(50),
                (DriverFeature)ConstantTable.aaw(32),
            }
        });
    }

    /// <summary>
    /// Two features; like the minimal entry, it has no BankEntry counterpart.
    /// </summary>
    protected virtual void AddCompactCapability(List<AddressEntry> capabilityBytes) {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(11)) {
            Capabilities = new List<DriverFeature> {
                (DriverFeature)ConstantTable.aaw(2),
                (DriverFeature)ConstantTable.aaw(29),
            }
        });
    }

    /// <summary>
    /// Needs no setup because the class keeps no state; every list is built on demand.
    /// </summary>
    public CapabilityBuilder() {
    }
}
