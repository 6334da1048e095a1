using System.Collections.Generic;

internal class DefaultPropertyProvider : IRecordProvider
{
    public List<BankEntry> GetRecords()
    {
        // Each call gets a new list, so one caller's changes never reach another caller.
        var properties = new List<BankEntry>();
        AddDefaultProperties(properties);
        return properties;
    }

    /// <summary>
    /// Nine parameter entries are added in the listed order. The method is not virtual, so a
    /// subclass can hide it but cannot change what GetRecords produces.
    /// </summary>
    protected void AddDefaultProperties(List<BankEntry> propertyData)
    {
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(177), ConstantTable.aaw(10), ConstantTable.aaw(5)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(178), ConstantTable.aaw(7), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(179), ConstantTable.aaw(4), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(141), ConstantTable.aaw(44), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(180), ConstantTable.aaw(15), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(181), ConstantTable.aaw(12), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(182), ConstantTable.aaw(48), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(183), ConstantTable.aaw(51), ConstantTable.aaw(0)));
        propertyData.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(142), ConstantTable.aaw(53), ConstantTable.aaw(0)));
    }
}
