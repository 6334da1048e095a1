/*
 * Extends the curve-selection setup in two ways: the curve-selection options entry gains one more
 * index mapping after the base ones, and the placeholder property step is replaced by six single
 * property entries. ProductOptionsProfile, further down the chain, adds its own mappings after
 * this one's.
 */
using System.Collections.Generic;

internal class CurveSelectionProfile : CurveSelectionOptions
{
	protected override void AddCurveSelectionOptions(IndexedBankEntry oneToTenVoltCurveSelectionOptionsByte)
	{
		// Base runs first, so its mappings precede the Get(14) key added here.
		base.AddCurveSelectionOptions(oneToTenVoltCurveSelectionOptionsByte);
		oneToTenVoltCurveSelectionOptionsByte.IndexMap.Add(ConstantTable.Get(14), (ConfigurationParameter)ConstantTable.Get(16));
	}

	protected override void AddPlaceholderProperties(List<BankEntry> propertyData)
	{
		// There is no base call, so these six entries, each with Get(5) as its third argument, are
		// all this step adds.
		BankEntry item = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(46), ConstantTable.Get(11), ConstantTable.Get(5));
		propertyData.Add(item);
		BankEntry item2 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(48), ConstantTable.Get(12), ConstantTable.Get(5));
		propertyData.Add(item2);
		BankEntry item3 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(45), ConstantTable.Get(46), ConstantTable.Get(5));
		propertyData.Add(item3);
		BankEntry item4 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(51), ConstantTable.Get(48), ConstantTable.Get(5));
		propertyData.Add(item4);
		BankEntry item5 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(82), ConstantTable.Get(45), ConstantTable.Get(5));
		propertyData.Add(item5);
		BankEntry item6 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(53), ConstantTable.Get(51), ConstantTable.Get(5));
		propertyData.Add(item6);
	}
}
