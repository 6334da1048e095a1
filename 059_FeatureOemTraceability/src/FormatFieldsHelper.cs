using System;

/// <summary>
/// Lengths of the general luminaire fields. Their values are defined nowhere in the tree, so
/// reaching one ends the job.
/// </summary>
internal static class FormatFieldsHelper
{
    internal static int LuminaireNominalPowerFieldLength => throw new NotSupportedException("FormatFieldsHelper.LuminaireNominalPowerFieldLength");

    internal static int LuminairePowerFactorFieldLength => throw new NotSupportedException("FormatFieldsHelper.LuminairePowerFactorFieldLength");

    internal static int CatalogNumberFieldLength => throw new NotSupportedException("FormatFieldsHelper.CatalogNumberFieldLength");
}
