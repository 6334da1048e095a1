/*
 * Widens the property entry keyed by ConstantTable.Get(31) from six to seven mappings, while
 * inheriting AddExtraProperties from CoreProperties and the capability entry from
 * BaseCapabilities.
 */
using System.Collections.Generic;

internal class ExtendedProperties : BaseCapabilities
{
    protected override void AddPropertyEntries(List<BankEntry> propertyData)
    {
        // Replaces the CoreProperties version without calling it, so the first six mappings are
        // repeated here and only the last one is new.
        IndexedBankEntry entry = new IndexedBankEntry(ConstantTable.Get(31));
        entry.IndexMap.Add(ConstantTable.Get(5), (ConfigurationParameter)ConstantTable.Get(64));
        entry.IndexMap.Add(ConstantTable.Get(0), (ConfigurationParameter)ConstantTable.Get(66));
        entry.IndexMap.Add(ConstantTable.Get(14), (ConfigurationParameter)ConstantTable.Get(25));
        entry.IndexMap.Add(ConstantTable.Get(10), (ConfigurationParameter)ConstantTable.Get(92));
        entry.IndexMap.Add(ConstantTable.Get(7), (ConfigurationParameter)ConstantTable.Get(94));
        entry.IndexMap.Add(ConstantTable.Get(31), (ConfigurationParameter)ConstantTable.Get(86));
        entry.IndexMap.Add(ConstantTable.Get(4), (ConfigurationParameter)ConstantTable.Get(87));
        propertyData.Add(entry);
    }
}
