/*
 * Overrides two property steps inherited from MixedPropertyProvider: a flat run of twenty property
 * entries and one indexed options entry with three mappings. Neither override calls its base
 * version, so whatever the base would add for these steps is replaced, and entries land in the
 * caller's list in the order of these Add calls.
 */
using System.Collections.Generic;

internal class PropertyCatalog : MixedPropertyProvider
{
	protected override void AddExtendedProperties(List<BankEntry> propertyData)
	{
		// Each PropertyEntry is built from a configuration parameter, a second ConstantTable value
		// and a third that is Get(5) for four entries (the first two, plus the pair for Get(176)
		// and Get(172)) and Get(0) for the other sixteen.
		BankEntry item = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(133), ConstantTable.Get(10), ConstantTable.Get(5));
		propertyData.Add(item);
		// The itemN variable names do not follow the order of addition; moving a pair of lines
		// changes that entry's position in the list.
		BankEntry item8 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(106), ConstantTable.Get(7), ConstantTable.Get(5));
		propertyData.Add(item8);
		BankEntry item25 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(111), ConstantTable.Get(31), ConstantTable.Get(0));
		propertyData.Add(item25);
		BankEntry item4 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(114), ConstantTable.Get(6), ConstantTable.Get(0));
		propertyData.Add(item4);
		BankEntry item14 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(117), ConstantTable.Get(80), ConstantTable.Get(0));
		propertyData.Add(item14);
		BankEntry item10 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(115), ConstantTable.Get(11), ConstantTable.Get(0));
		propertyData.Add(item10);
		BankEntry item7 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(119), ConstantTable.Get(46), ConstantTable.Get(0));
		propertyData.Add(item7);
		BankEntry item11 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(116), ConstantTable.Get(45), ConstantTable.Get(0));
		propertyData.Add(item11);
		BankEntry item3 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(122), ConstantTable.Get(82), ConstantTable.Get(0));
		propertyData.Add(item3);
		BankEntry item23 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(124), ConstantTable.Get(35), ConstantTable.Get(0));
		propertyData.Add(item23);
		BankEntry item9 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(120), ConstantTable.Get(30), ConstantTable.Get(0));
		propertyData.Add(item9);
		BankEntry item2 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(173), ConstantTable.Get(28), ConstantTable.Get(0));
		propertyData.Add(item2);
		BankEntry item13 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(132), ConstantTable.Get(50), ConstantTable.Get(0));
		propertyData.Add(item13);
		BankEntry item6 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(135), ConstantTable.Get(52), ConstantTable.Get(0));
		propertyData.Add(item6);
		BankEntry item18 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(175), ConstantTable.Get(38), ConstantTable.Get(0));
		propertyData.Add(item18);
		BankEntry item22 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(174), ConstantTable.Get(34), ConstantTable.Get(0));
		propertyData.Add(item22);
		// This entry and the next switch the third argument back to Get(5) after fourteen Get(0)
		// entries.
		BankEntry item5 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(176), ConstantTable.Get(41), ConstantTable.Get(5));
		propertyData.Add(item5);
		BankEntry item15 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(172), ConstantTable.Get(39), ConstantTable.Get(5));
		propertyData.Add(item15);
		// The last two entries return to Get(0).
		BankEntry item19 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(187), ConstantTable.Get(49), ConstantTable.Get(0));
		propertyData.Add(item19);
		BankEntry item17 = new PropertyEntry((ConfigurationParameter)ConstantTable.Get(188), ConstantTable.Get(55), ConstantTable.Get(0));
		propertyData.Add(item17);
	}

	/// <summary>
	/// The parameter is named optionsOverview but takes the same List&lt;BankEntry&gt; as the other
	/// steps; one IndexedBankEntry at Get(33) is built and added.
	/// </summary>
	protected override void AddOptionalProperties(List<BankEntry> optionsOverview)
	{
		IndexedBankEntry productOption = new IndexedBankEntry(ConstantTable.Get(33));
		// Keys Get(2), Get(5) and Get(0) match the three keys DetailOptionsProfile uses for its
		// Get(35) entry, each mapped to its own parameter here.
		productOption.IndexMap.Add(ConstantTable.Get(2), (ConfigurationParameter)ConstantTable.Get(189));
		productOption.IndexMap.Add(ConstantTable.Get(5), (ConfigurationParameter)ConstantTable.Get(190));
		productOption.IndexMap.Add(ConstantTable.Get(0), (ConfigurationParameter)ConstantTable.Get(191));
		optionsOverview.Add(productOption);
	}
}
