/// <summary>
/// Appends the Get(4) to Get(60) mapping to the byte-2 options entry, after every mapping the base
/// chain adds.
/// </summary>
internal class DimmerDetailProfile : DimmerOptionsProfile
{
	protected override void AddExtendedOptions(IndexedBankEntry productOptionsByte2)
	{
		base.AddExtendedOptions(productOptionsByte2);
		productOptionsByte2.IndexMap.Add(ConstantTable.Get(4), (ConfigurationParameter)ConstantTable.Get(60));
	}
}
