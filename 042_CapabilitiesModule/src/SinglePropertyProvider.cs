using System.Collections.Generic;

/// <summary>
/// Returns exactly one parameter entry, in a new list on each call.
/// </summary>
internal class SinglePropertyProvider : IRecordProvider
{
    public List<BankEntry> GetRecords()
    {
        return BuildProperties();
    }

    protected List<BankEntry> BuildProperties()
    {
        var properties = new List<BankEntry>();
        AddSingleProperty(properties);
        return properties;
    }

    protected void AddSingleProperty(List<BankEntry> propertyData)
    {
        BankEntry item = new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(96), ConstantTable.aaw(10), ConstantTable.aaw(0));
        propertyData.Add(item);
    }
}
