using System.Collections.Generic;

/// <summary>
/// Returns two parameter entries in a new list on each call.
/// </summary>
internal class PairPropertyProvider : IRecordProvider
{
    public List<BankEntry> GetRecords()
    {
        var properties = new List<BankEntry>();
        AddPairProperties(properties);
        return properties;
    }

    /// <summary>
    /// The method is not virtual, so the two entries are fixed for this type and its subclasses.
    /// </summary>
    protected void AddPairProperties(List<BankEntry> propertyData)
    {
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(131), ConstantTable.aaw(10), ConstantTable.aaw(5)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(108), ConstantTable.aaw(7), ConstantTable.aaw(5)));
    }
}
