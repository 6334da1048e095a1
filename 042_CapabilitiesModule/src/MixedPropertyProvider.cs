using System.Collections.Generic;

/// <summary>
/// Supplies both parameters and capabilities. Only GetRecords belongs to IRecordProvider;
/// GetCapabilities is reached only through this concrete type.
/// </summary>
internal class MixedPropertyProvider : IRecordProvider
{
    public List<AddressEntry> GetCapabilities()
    {
        return BuildCapabilities();
    }

    public List<BankEntry> GetRecords()
    {
        // Extended entries always come before optional ones. An override of AddOptionalProperties
        // therefore appends after all eighteen extended entries.
        var capabilityData = new List<BankEntry>();
        AddExtendedProperties(capabilityData);
        AddOptionalProperties(capabilityData);
        return capabilityData;
    }

    /// <summary>
    /// Eighteen entries are added in a fixed order. An override that does not call base loses all
    /// of them, including the two entries that end in five.
    /// </summary>
    protected virtual void AddExtendedProperties(List<BankEntry> propertyData)
    {
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(133), ConstantTable.aaw(10), ConstantTable.aaw(5)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(106), ConstantTable.aaw(7), ConstantTable.aaw(5)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(111), ConstantTable.aaw(31), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(114), ConstantTable.aaw(6), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(117), ConstantTable.aaw(80), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(115), ConstantTable.aaw(11), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(119), ConstantTable.aaw(46), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(116), ConstantTable.aaw(45), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(122), ConstantTable.aaw(82), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(124), ConstantTable.aaw(35), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(120), ConstantTable.aaw(30), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(173), ConstantTable.aaw(28), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(132), ConstantTable.aaw(50), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(135), ConstantTable.aaw(52), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(175), ConstantTable.aaw(38), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(174), ConstantTable.aaw(34), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(176), ConstantTable.aaw(41), ConstantTable.aaw(5)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(172), ConstantTable.aaw(39), ConstantTable.aaw(5)));
    }

    /// <summary>
    /// This hook is empty by default, so the list holds only the extended entries unless a subclass
    /// adds more.
    /// </summary>
    protected virtual void AddOptionalProperties(List<BankEntry> propertyData)
    {
    }

    protected List<AddressEntry> BuildCapabilities()
    {
        var capabilities = new List<AddressEntry>();
        AddCapabilities(capabilities);
        return capabilities;
    }

    /// <summary>
    /// The method is not virtual. Unlike TripleCapabilityProvider, the four features here cannot be
    /// changed by a subclass.
    /// </summary>
    protected void AddCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.aaw(99),
                (DriverFeature)ConstantTable.aaw(102),
                (DriverFeature)ConstantTable.aaw(108),
                (DriverFeature)ConstantTable.aaw(109)
            }
        });
    }
}
