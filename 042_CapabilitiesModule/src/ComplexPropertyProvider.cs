using System.Collections.Generic;

/// <summary>
/// Five parameter entries are added in a fixed order, and each call returns a new list.
/// </summary>
internal class ComplexPropertyProvider : IRecordProvider
{
    public List<BankEntry> GetRecords()
    {
        var properties = new List<BankEntry>();
        AddComplexProperties(properties);
        return properties;
    }

    /// <summary>
    /// The method is not virtual, so subclasses cannot change these five entries through an
    /// override.
    /// </summary>
    protected void AddComplexProperties(List<BankEntry> propertyData)
    {
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(100), ConstantTable.aaw(10), ConstantTable.aaw(10)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(109), ConstantTable.aaw(6), ConstantTable.aaw(5)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(104), ConstantTable.aaw(44), ConstantTable.aaw(10)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(130), ConstantTable.aaw(12), ConstantTable.aaw(5)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(134), ConstantTable.aaw(46), ConstantTable.aaw(5)));
    }
}
