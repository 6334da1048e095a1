/// <summary>
/// Appends the Get(31) to Get(17) mapping to the byte-1 options entry, after the mappings added by
/// the base chain.
/// </summary>
internal class ExtendedOptionsProfile : CurveSelectionProfile
{
	protected override void AddByte1Options(IndexedBankEntry productOptionsByte1)
	{
		base.AddByte1Options(productOptionsByte1);
		productOptionsByte1.IndexMap.Add(ConstantTable.Get(31), (ConfigurationParameter)ConstantTable.Get(17));
	}
}
