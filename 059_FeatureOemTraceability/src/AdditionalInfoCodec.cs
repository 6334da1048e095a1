using System.Text;
using FeatureOemTraceability;
using Utility;

/// <summary>
/// Codec for additional info format 0: free-text ASCII.
/// </summary>
internal class AdditionalInfoCodec : OemFieldCodec
{
    /// <summary>
    /// Constant value for current format.
    /// </summary>
    private const ushort CURRENT_FORMAT = 0;

    /// <summary>
    /// Copy the ASCII input string into the model and set the correct format identifier.
    /// </summary>
    /// <param name="input">The additional info string.</param>
    /// <param name="model">The model instance to write this string to.</param>
    public override void ImportText(string input, OemTraceabilityViewModelData model)
    {
        // Characters outside ASCII become '?' when encoded, so they do not survive the round trip.
        byte[] output = Encoding.ASCII.GetBytes(input);
        ParseAdditionalInfoInternal(output, model);
    }

    /// <summary>
    /// Return the model's additional info value.
    /// </summary>
    /// <param name="model">The model data instance.</param>
    /// <returns>The serialized value.</returns>
    public override string ExportText(OemTraceabilityViewModelData model)
    {
        return model.AdditionalInfo.Value;
    }

    /// <summary>
    /// Copies the additional info bytes as read from the device into the model.
    /// </summary>
    /// <param name="input">The additional info as byte[].</param>
    /// <param name="model">The model instance to copy the data to.</param>
    public override void ImportBytes(byte[] input, OemTraceabilityViewModelData model)
    {
        ParseAdditionalInfoInternal(input, model);
    }

    /// <summary>
    /// Serialize the model's additional info as ASCII, padded with zero characters to the additional info length.
    /// </summary>
    /// <param name="model">The model instance.</param>
    /// <returns>A byte representation of the model.</returns>
    public override byte[] ExportBytes(OemTraceabilityViewModelData model)
    {
        // Pads with NUL characters to AdditionalInfoLength; for example "AB" with length 4 gives
        // 41 42 00 00. Longer text is not cut.
        return Encoding.ASCII.GetBytes(model.AdditionalInfo.Value.PadRight(model.AdditionalInfoLength, (char)0));
    }

    /// <summary>
    /// Copies the values from the byte array into the model instance.
    /// </summary>
    /// <param name="input">The byte array representing a format 0 additional info string.</param>
    /// <param name="model">The model to copy the values to.</param>
    private static void ParseAdditionalInfoInternal(byte[] input, OemTraceabilityViewModelData model)
    {
        // Importing always resets the format to 0, whatever format the model held before.
        model.FormatIdentifier.Value = CURRENT_FORMAT;
        // Trimming NULs at both ends removes the padding ExportBytes adds, so "AB\0\0" reads back
        // as "AB".
        model.AdditionalInfo.Value = Encoding.ASCII.GetString(input).Trim('\0');
    }
}
