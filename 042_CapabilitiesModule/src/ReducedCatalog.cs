/*
 * The last catalog in the chain, built on ExtendedCatalog. It redefines the primary, secondary and
 * auxiliary feature lists. It inherits ExtendedCatalog's eight-feature compact list and its
 * six-mapping secondary property entry. Only the primary list differs in content from what
 * ExtendedCatalog produces.
 */
using System.Collections.Generic;

internal class ReducedCatalog : ExtendedCatalog
{
    /// <summary>
    /// The sixth feature is Get(54), in place of the first of the two Get(2) values in
    /// CapabilityCatalog's list; the second Get(2) stays.
    /// </summary>
    protected override void AddPrimaryCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(0), (DriverFeature)ConstantTable.Get(14),
                (DriverFeature)ConstantTable.Get(10), (DriverFeature)ConstantTable.Get(7),
                (DriverFeature)ConstantTable.Get(31), (DriverFeature)ConstantTable.Get(54),
                (DriverFeature)ConstantTable.Get(2), (DriverFeature)ConstantTable.Get(44)
            }
        });
    }

    /// <summary>
    /// Same eight values, in the same order, as ExtendedCatalog's secondary list.
    /// </summary>
    protected override void AddSecondaryCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(7))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(80), (DriverFeature)ConstantTable.Get(52),
                (DriverFeature)ConstantTable.Get(11), (DriverFeature)ConstantTable.Get(49),
                (DriverFeature)ConstantTable.Get(46), (DriverFeature)ConstantTable.Get(48),
                (DriverFeature)ConstantTable.Get(45), (DriverFeature)ConstantTable.Get(51)
            }
        });
    }

    /// <summary>
    /// Same eight values, in the same order, as ExtendedCatalog's auxiliary list, including
    /// Get(41).
    /// </summary>
    protected override void AddAuxiliaryCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(31))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(53), (DriverFeature)ConstantTable.Get(35),
                (DriverFeature)ConstantTable.Get(37), (DriverFeature)ConstantTable.Get(30),
                (DriverFeature)ConstantTable.Get(70), (DriverFeature)ConstantTable.Get(41),
                (DriverFeature)ConstantTable.Get(50), (DriverFeature)ConstantTable.Get(32)
            }
        });
    }
}
