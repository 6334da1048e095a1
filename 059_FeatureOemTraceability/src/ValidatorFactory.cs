/// <summary>
/// Validator creator.
/// </summary>
internal static class ValidatorFactory
{
    /// <summary>
    /// Creates required validator type on the basis of formatIdentifier.
    /// </summary>
    /// <param name="formatIdentifier">Current content viewpoint format indicator.</param>
    /// <returns> Returns required validator object based on format indicator.</returns>
    internal static IAdditionalInfoValidator CreateValidator(int formatIdentifier)
    {
        // Identifiers 0, 2 and any unlisted value share the default validator, so an unknown
        // format never throws here.
        switch (formatIdentifier)
        {
            case -1:
                return new OemTraceabilityValidator();
            case 1:
                return new LuminaireDataWriter();
            case 3:
                return new OemTraceabilityVisitor();
            case 4:
                return new ModelFieldMapper();
            case 5:
                return new OemTraceabilityBinder();
            case 43:
                return new IdentificationNumberValidator();
            case 0:
            case 2:
            default:
                return new AdditionalInfoValidator();
        }
    }
}
