/*
 * Replaces the default summary record with an IndexedBankEntry keyed by ConstantTable.Get(82), the
 * value the base PropertyEntry took as its second argument, that maps two parameters; every other
 * record stays as PropertyProvider builds it.
 */
using System.Collections.Generic;

internal class SummaryProperties : PropertyProvider
{
    protected override void AddSummaryProperties(List<BankEntry> propertyData)
    {
        IndexedBankEntry entry = new IndexedBankEntry(ConstantTable.Get(82));
        entry.IndexMap.Add(ConstantTable.Get(2), (ConfigurationParameter)ConstantTable.Get(123));
        entry.IndexMap.Add(ConstantTable.Get(5), (ConfigurationParameter)ConstantTable.Get(125));
        propertyData.Add(entry);
    }
}
