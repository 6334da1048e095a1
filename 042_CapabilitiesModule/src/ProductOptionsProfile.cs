/*
 * Extends the option profile chain in three places. The byte-1 entry gains a Get(4) mapping after
 * ExtendedOptionsProfile's Get(31), and the spare property step becomes one indexed entry at
 * Get(82) with an overridable hook. The curve-selection entry gains two keys after
 * CurveSelectionProfile's Get(14).
 */
using System.Collections.Generic;

internal class ProductOptionsProfile : ExtendedOptionsProfile
{
	protected override void AddByte1Options(IndexedBankEntry productOptionsByte1)
	{
		base.AddByte1Options(productOptionsByte1);
		productOptionsByte1.IndexMap.Add(ConstantTable.Get(4), (ConfigurationParameter)ConstantTable.Get(23));
	}

	/// <summary>
	/// Empty by default; overrides append extra mappings to the Get(82) entry before it is added to
	/// the list.
	/// </summary>
	protected virtual void AddExtendedOptions(IndexedBankEntry productOptionsByte2)
	{
	}

	protected override void AddSpareProperties(List<BankEntry> propertyData)
	{
		IndexedBankEntry productOptionsByte = new IndexedBankEntry(ConstantTable.Get(82));
		productOptionsByte.IndexMap.Add(ConstantTable.Get(2), (ConfigurationParameter)ConstantTable.Get(201));
		productOptionsByte.IndexMap.Add(ConstantTable.Get(5), (ConfigurationParameter)ConstantTable.Get(24));
		AddExtendedOptions(productOptionsByte);
		propertyData.Add(productOptionsByte);
	}

	protected override void AddCurveSelectionOptions(IndexedBankEntry oneToTenVoltCurveSelectionOptionsByte)
	{
		base.AddCurveSelectionOptions(oneToTenVoltCurveSelectionOptionsByte);
		oneToTenVoltCurveSelectionOptionsByte.IndexMap.Add(ConstantTable.Get(10), (ConfigurationParameter)ConstantTable.Get(112));
		oneToTenVoltCurveSelectionOptionsByte.IndexMap.Add(ConstantTable.Get(7), (ConfigurationParameter)ConstantTable.Get(113));
	}
}
