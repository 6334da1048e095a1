using System;
using System.Linq;
using System.Text;
using FeatureOemTraceability;
using Utility;

/// <summary>
/// Holds methods responsible for converting the OEM Traceability message received from the driver to a view model data.
/// </summary>
internal class OemTraceabilityPayloadCodec : OemTraceabilityEncoder
{
  /// <summary>
  /// Converts the hex string to the view model object.
  /// </summary>
  /// <param name="input">The hex string to be converted.</param>
  /// <param name="model">The view model object.</param>
  public override void ImportText(string input, OemTraceabilityViewModelData model)
  {
    // Hex text is first turned into bytes, so text and byte input both go through the same
    // decoding.
    byte[] buffer = Conversion.ParseHexStringToByteArray(input);

    DecodePayload(buffer, model);
  }

  /// <summary>
  /// Converts the view model object to a hex string.
  /// </summary>
  /// <param name="model">The view model object.</param>
  /// <returns>The hex string that contains the OEM Traceability parameter values.</returns>
  public override string ExportText(OemTraceabilityViewModelData model)
  {
    // The hex output is built from the same bytes that ExportBytes returns, so the two exports
    // always agree.
    return Conversion.ParseByteArrayToHexString(EncodePayload(model));
  }

  /// <summary>
  /// Converts the byte array to the view model object.
  /// </summary>
  /// <param name="input">The byte array.</param>
  /// <param name="model">The view model object.</param>
  public override void ImportBytes(byte[] input, OemTraceabilityViewModelData model)
  {
    DecodePayload(input, model);
  }

  /// <summary>
  /// Converts the view model object to a byte array.
  /// </summary>
  /// <param name="model">The view model object.</param>
  /// <returns>The byte array containing the OEM Traceability parameter values.</returns>
  public override byte[] ExportBytes(OemTraceabilityViewModelData model)
  {
    return EncodePayload(model);
  }

  /// <summary>
  /// Converts the byte array to a view model object.
  /// </summary>
  /// <param name="input">The byte array.</param>
  /// <param name="model">The view model object.</param>
  private static void DecodePayload(byte[] input, OemTraceabilityViewModelData model)
  {
    // Set additional info params
    ReadModelFields(input, model);

    // Set service tag
    model.ServiceTag.Value = System.Text.Encoding.ASCII.GetString(
     input.Skip(ConstantTable.qz(20))
        .Take(ConstantTable.qz(23))
        .ToArray()).Trim('\0');

    // Set luminaire designation
    model.LuminaireDesignation.Value = System.Text.Encoding.ASCII.GetString(
     input.Skip(ConstantTable.qz(24))
        .Take(ConstantTable.qz(25))
        .ToArray()).Trim('\0');

    // Set additional info
    if (Convert.ToInt32(model.AdditionalInfo.Max) > 0)
    {
      // Additional info runs from its offset to the end of the buffer, so its length follows from
      // the input length and not from a fixed count.
      model.AdditionalInfo.Value = DecodeAsciiTrimmed(
        input.Skip(ConstantTable.qz(26)).ToArray());
    }
  }

  /// <summary>
  /// Converts the view model object to a byte array.
  /// </summary>
  /// <param name="model">The view model object.</param>
  /// <returns>The byte array containing the OEM Traceability parameter values.</returns>
  private byte[] EncodePayload(OemTraceabilityViewModelData model)
  {
    // The buffer is sized from AdditionalInfoLength, and every field is written into it at its own
    // offset. Bytes not written stay zero, which acts as padding for short strings.
    byte[] result = new byte[model.AdditionalInfoLength];

    // Set additional info params
    WriteModelFields(ref result, model);

    // Set service tag
    WriteBytesAt(
      Encoding.ASCII.GetBytes(model.ServiceTag.Value),
      ConstantTable.qz(20),
      ref result,
      false);

    // Set luminaire designation
    WriteBytesAt(
      Encoding.ASCII.GetBytes(model.LuminaireDesignation.Value),
      ConstantTable.qz(24),
      ref result,
      false);

    // Set additional info
    if (Convert.ToInt32(model.AdditionalInfo.Max) > 0)
    {
      // Additional info is written only when its Max is above zero, which matches the decode side,
      // so a zero Max leaves that region zero-filled.
      WriteBytesAt(
        Encoding.ASCII.GetBytes(model.AdditionalInfo.Value),
        ConstantTable.qz(26),
        ref result,
        false);
    }

    // Service tag and designation are written after the common fields, so where offsets overlap
    // they overwrite the earlier bytes.
    return result;
  }
}
