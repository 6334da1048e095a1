/// <summary>
/// Appends the Get(31) to Get(58) mapping to the byte-2 options entry once the base class has added
/// its own.
/// </summary>
internal class DimmerOptionsProfile : ProductByte2Options
{
	protected override void AddExtendedOptions(IndexedBankEntry productOptionsByte2)
	{
		base.AddExtendedOptions(productOptionsByte2);
		productOptionsByte2.IndexMap.Add(ConstantTable.Get(31), (ConfigurationParameter)ConstantTable.Get(58));
	}
}
