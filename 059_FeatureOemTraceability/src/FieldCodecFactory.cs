/// <summary>
/// Codec creator.
/// </summary>
internal static class FieldCodecFactory
{
    /// <summary>
    /// Creates the codec of a content format. Each codec reads the fields that the validator of
    /// the same format (ValidatorFactory) checks; format 0 and any unlisted value take the
    /// free-text codec.
    /// </summary>
    /// <param name="formatIdentifier">Content format identifier.</param>
    /// <returns>The codec of the format.</returns>
    internal static OemFieldCodec CreateCodec(int formatIdentifier)
    {
        switch (formatIdentifier)
        {
            case 1:
                return new OemTraceabilityEncoder();
            case 3:
                return new OemTraceabilityCodec3();
            case 4:
                return new OemTraceabilityCodec2();
            case 5:
                return new OemTraceabilityCodec();
            case 200:
                return new OemTraceabilityPayloadCodec();
            default:
                return new AdditionalInfoCodec();
        }
    }
}
