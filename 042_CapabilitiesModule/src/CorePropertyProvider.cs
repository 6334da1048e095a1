using System.Collections.Generic;

/// <summary>
/// Supplies the starting configuration parameters for one device variant. Every call builds a fresh
/// list, so callers may modify the result without affecting later calls.
/// </summary>
internal class CorePropertyProvider : IRecordProvider
{
    public List<BankEntry> GetRecords()
    {
        return BuildProperties();
    }

    protected List<BankEntry> BuildProperties()
    {
        var properties = new List<BankEntry>();
        AddCoreProperties(properties);
        return properties;
    }

    /// <summary>
    /// Subclasses can override this to replace or extend the three default entries. Entries are
    /// added in the listed order.
    /// </summary>
    protected virtual void AddCoreProperties(List<BankEntry> propertyBytes)
    {
        propertyBytes.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(184), ConstantTable.aaw(10), ConstantTable.aaw(0)));
        propertyBytes.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(185), ConstantTable.aaw(31), ConstantTable.aaw(0)));
        propertyBytes.Add(new PropertyEntry((ConfigurationParameter)ConstantTable.aaw(186), ConstantTable.aaw(6), ConstantTable.aaw(5)));
    }
}
