/*
 * Serves two lists from one class: GetItems returns a single capability entry keyed by
 * ConstantTable.Get(15), and GetRecords returns property records. Both builders create a new list
 * per call and fill it through an overloaded FillCapabilities, which is chosen by the list's
 * element type. The record fill adds fixed PropertyEntry and IndexedBankEntry items in a set order
 * and calls virtual hooks at fixed points, so a subclass can replace or add records without
 * touching the rest.
 */
using System.Collections.Generic;

internal class PropertyProvider : IItemProvider, IRecordProvider
{
    public List<AddressEntry> GetItems()
    {
        return BuildCapabilities();
    }

    public List<BankEntry> GetRecords()
    {
        return BuildProperties();
    }

    protected List<AddressEntry> BuildCapabilities()
    {
        List<AddressEntry> capabilityBytes = new List<AddressEntry>();
        FillCapabilities(capabilityBytes);
        return capabilityBytes;
    }

    protected List<BankEntry> BuildProperties()
    {
        List<BankEntry> propertyData = new List<BankEntry>();
        // The List<BankEntry> argument selects the record overload at compile time; the overload
        // near the end of the class fills capability entries instead.
        FillCapabilities(propertyData);
        return propertyData;
    }

    /// <summary>
    /// With the hooks as defined here, the list ends with 13 records: four PropertyEntry items, the
    /// settings entry, one PropertyEntry, the mapping entry, two PropertyEntry items, the summary
    /// record, then three PropertyEntry items, because the legacy and audit hooks add nothing.
    /// </summary>
    protected void FillCapabilities(List<BankEntry> propertyData)
    {
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.Get(88), ConstantTable.Get(10), ConstantTable.Get(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.Get(89), ConstantTable.Get(31), ConstantTable.Get(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.Get(103), ConstantTable.Get(6), ConstantTable.Get(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.Get(126), ConstantTable.Get(80), ConstantTable.Get(5)));

        // Eight index mappings go into one record keyed by ConstantTable.Get(15), the same value
        // GetItems uses as the key of its capability entry.
        IndexedBankEntry settingsEntry = new IndexedBankEntry(ConstantTable.Get(15));
        settingsEntry.IndexMap.Add(ConstantTable.Get(2), (ConfigurationParameter)ConstantTable.Get(1));
        settingsEntry.IndexMap.Add(ConstantTable.Get(5), (ConfigurationParameter)ConstantTable.Get(110));
        settingsEntry.IndexMap.Add(ConstantTable.Get(0), (ConfigurationParameter)ConstantTable.Get(9));
        settingsEntry.IndexMap.Add(ConstantTable.Get(14), (ConfigurationParameter)ConstantTable.Get(101));
        settingsEntry.IndexMap.Add(ConstantTable.Get(10), (ConfigurationParameter)ConstantTable.Get(105));
        settingsEntry.IndexMap.Add(ConstantTable.Get(7), (ConfigurationParameter)ConstantTable.Get(107));
        settingsEntry.IndexMap.Add(ConstantTable.Get(31), (ConfigurationParameter)ConstantTable.Get(26));
        settingsEntry.IndexMap.Add(ConstantTable.Get(4), (ConfigurationParameter)ConstantTable.Get(42));
        propertyData.Add(settingsEntry);

        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.Get(118), ConstantTable.Get(11), ConstantTable.Get(5)));

        // A record with two mappings; SummaryProperties builds its summary record in this same
        // indexed form.
        IndexedBankEntry mappingEntry = new IndexedBankEntry(ConstantTable.Get(12));
        mappingEntry.IndexMap.Add(ConstantTable.Get(2), (ConfigurationParameter)ConstantTable.Get(77));
        mappingEntry.IndexMap.Add(ConstantTable.Get(5), (ConfigurationParameter)ConstantTable.Get(78));
        propertyData.Add(mappingEntry);

        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.Get(79), ConstantTable.Get(46), ConstantTable.Get(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.Get(121), ConstantTable.Get(45), ConstantTable.Get(0)));
        // The summary hook runs between the two fixed groups, so whatever it adds lands after the
        // ConstantTable.Get(121) record and before the ConstantTable.Get(127) one; moving this
        // call shifts record positions for every subclass.
        AddSummaryProperties(propertyData);
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.Get(127), ConstantTable.Get(53), ConstantTable.Get(5)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.Get(19), ConstantTable.Get(35), ConstantTable.Get(5)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.Get(91), ConstantTable.Get(37), ConstantTable.Get(5)));
        // Legacy records come before audit records; both hooks are empty here, so they append only
        // when a subclass overrides them.
        AddLegacyProperties(propertyData);
        AddAuditProperties(propertyData);
    }

    /// <summary>
    /// The default summary is one PropertyEntry; SummaryProperties replaces it with a single
    /// indexed record, which keeps the record count at 13.
    /// </summary>
    protected virtual void AddSummaryProperties(List<BankEntry> propertyData)
    {
        BankEntry entry = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(123), ConstantTable.Get(82), ConstantTable.Get(5));
        propertyData.Add(entry);
    }

    protected virtual void AddDetailProperties(List<BankEntry> propertyData)
    {
    }

    protected virtual void AddAuditProperties(List<BankEntry> propertyData)
    {
    }

    /// <summary>
    /// Builds the one capability entry GetItems returns; it is not virtual, so only the record side
    /// of this class can be changed through overrides.
    /// </summary>
    protected void FillCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(15))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(2),
                (DriverFeature)ConstantTable.Get(2),
                (DriverFeature)ConstantTable.Get(26)
            }
        });
    }

    protected virtual void AddLegacyProperties(List<BankEntry> propertyData)
    {
    }
}
