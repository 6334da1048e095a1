/*
 * Supplies three fixed property records through IRecordProvider. GetRecords delegates to the
 * virtual BuildPropertyList, which creates a fresh list and has FillPropertyData add the entries
 * in a fixed order.
 */
using System.Collections.Generic;

internal class PropertyBuilder : IRecordProvider
{
    public List<BankEntry> GetRecords()
    {
        return BuildPropertyList();
    }

    /// <summary>
    /// Each call builds a new list, so a caller that changes the result does not affect later
    /// calls. Subclasses can replace this whole step.
    /// </summary>
    protected virtual List<BankEntry> BuildPropertyList()
    {
        List<BankEntry> propertyData = new List<BankEntry>();
        FillPropertyData(propertyData);
        return propertyData;
    }

    protected virtual void FillPropertyData(List<BankEntry> propertyData)
    {
        BankEntry first = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(15), ConstantTable.Get(63), ConstantTable.Get(5));
        BankEntry second = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(11), ConstantTable.Get(64), ConstantTable.Get(0));
        BankEntry third = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(12), ConstantTable.Get(25), ConstantTable.Get(0));
        propertyData.Add(first);
        propertyData.Add(second);
        propertyData.Add(third);
    }
}
