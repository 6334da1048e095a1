/*
 * Fills two property hooks inherited from FinalDeviceDescriptor, each adding one IndexedBankEntry
 * that maps ConstantTable values to ConfigurationParameter values. AddPropertyEntries builds the
 * entry keyed by ConstantTable.Get(31) with six mappings, and AddExtraProperties builds the one
 * keyed by ConstantTable.Get(4) with three.
 */
using System.Collections.Generic;

internal class CoreProperties : FinalDeviceDescriptor
{
    protected override void AddPropertyEntries(List<BankEntry> propertyData)
    {
        IndexedBankEntry entry = new IndexedBankEntry(ConstantTable.Get(31));
        // ExtendedProperties, a subclass, replaces this method with a copy of these six mappings
        // plus one more, so edits made here do not reach it.
        entry.IndexMap.Add(ConstantTable.Get(5), (ConfigurationParameter)ConstantTable.Get(64));
        entry.IndexMap.Add(ConstantTable.Get(0), (ConfigurationParameter)ConstantTable.Get(66));
        entry.IndexMap.Add(ConstantTable.Get(14), (ConfigurationParameter)ConstantTable.Get(25));
        entry.IndexMap.Add(ConstantTable.Get(10), (ConfigurationParameter)ConstantTable.Get(92));
        entry.IndexMap.Add(ConstantTable.Get(7), (ConfigurationParameter)ConstantTable.Get(94));
        entry.IndexMap.Add(ConstantTable.Get(31), (ConfigurationParameter)ConstantTable.Get(86));
        propertyData.Add(entry);
    }

    protected override void AddExtraProperties(List<BankEntry> propertyData)
    {
        IndexedBankEntry entry = new IndexedBankEntry(ConstantTable.Get(4));
        entry.IndexMap.Add(ConstantTable.Get(0), (ConfigurationParameter)ConstantTable.Get(68));
        entry.IndexMap.Add(ConstantTable.Get(14), (ConfigurationParameter)ConstantTable.Get(21));
        entry.IndexMap.Add(ConstantTable.Get(10), (ConfigurationParameter)ConstantTable.Get(74));
        propertyData.Add(entry);
    }
}
