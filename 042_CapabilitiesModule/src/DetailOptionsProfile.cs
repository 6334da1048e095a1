/*
 * Replaces the legacy property step with one indexed entry at ConstantTable.Get(35) that holds
 * three index mappings, and leaves the byte-3 options hook as the base class defines it.
 */
using System.Collections.Generic;

internal class DetailOptionsProfile : DimmerDetailProfile
{
	protected override void AddByte3Options(IndexedBankEntry productOptionsByte3)
	{
		base.AddByte3Options(productOptionsByte3);
	}

	protected override void AddLegacyProperties(List<BankEntry> propertyData)
	{
		IndexedBankEntry productOptionsByte = new IndexedBankEntry(ConstantTable.Get(35));
		productOptionsByte.IndexMap.Add(ConstantTable.Get(2), (ConfigurationParameter)ConstantTable.Get(35));
		productOptionsByte.IndexMap.Add(ConstantTable.Get(5), (ConfigurationParameter)ConstantTable.Get(37));
		productOptionsByte.IndexMap.Add(ConstantTable.Get(0), (ConfigurationParameter)ConstantTable.Get(28));
		// The hook runs after the three fixed keys, so any mappings a subclass adds follow them.
		AddByte3Options(productOptionsByte);
		propertyData.Add(productOptionsByte);
	}
}
