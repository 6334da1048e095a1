using FeatureOemTraceability;

/// <summary>
/// Turns the additional info of one content format into text (feature files) and bytes (the
/// device) and back.
/// </summary>
internal abstract class OemFieldCodec
{
    public abstract void ImportText(string input, OemTraceabilityViewModelData model);

    public abstract string ExportText(OemTraceabilityViewModelData model);

    public abstract void ImportBytes(byte[] input, OemTraceabilityViewModelData model);

    public abstract byte[] ExportBytes(OemTraceabilityViewModelData model);
}
