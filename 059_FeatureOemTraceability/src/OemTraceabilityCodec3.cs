/*
 * Converts OEM traceability settings between a view model and a fixed-layout byte record, either
 * as raw bytes or as a hex string. Both import paths end in ParseRecord, which decodes the
 * manufacture date and then each field from a slice whose offset and width come from
 * ConstantTable. Both export paths go through GetAxisObjectOfModel, which allocates the buffer,
 * lets WriteRecord fill it at the same offsets, and then adds the additional info. The
 * toFeatureFile flag matters only when the model uses the dynamic date indicator.
 */
using System;
using System.Linq;
using System.Text;
using FeatureOemTraceability;
using Utility;

/// <summary>
/// Field helpers such as DecodeUInt, DecodeAsciiTrimmed, EncodeAscii, WriteBytesAt and SetByte come
/// from the OemTraceabilityEncoder base.
/// </summary>
internal class OemTraceabilityCodec3 : OemTraceabilityEncoder
{
    public override void ImportText(string input,
                                       OemTraceabilityViewModelData model)
    {
        // The text form is the hex spelling of the same record, so after conversion it follows the
        // byte path exactly.
        var bytes = Conversion.ParseHexStringToByteArray(input);
        ParseRecord(bytes,
                    model);
    }

    /// <summary>
    /// Each export derives its toFeatureFile flag from a ConstantTable value, and that flag decides
    /// whether a dynamically dated model gets an empty date or the current timestamp.
    /// </summary>
    public override string ExportText(OemTraceabilityViewModelData model) =>
        Conversion.ParseByteArrayToHexString(GetAxisObjectOfModel(model,
                                                                  ConstantTable.qz(3) != 0));

    public override void ImportBytes(byte[] input,
                                     OemTraceabilityViewModelData model) =>
        ParseRecord(input,
                    model);

    public override byte[] ExportBytes(OemTraceabilityViewModelData model) =>
        GetAxisObjectOfModel(model,
                             ConstantTable.qz(2) != 0);

    /// <summary>
    /// Each field is read with Skip and Take, so a record shorter than a field's offset gives an
    /// empty or short slice here rather than an index exception. Offsets and widths must match
    /// those in WriteRecord, or values round-trip into the wrong properties.
    /// </summary>
    internal static void ParseRecord(byte[] input,
                                     OemTraceabilityViewModelData model)
    {
        // The date has its own decoder because its bytes can hold a no-date marker instead of a
        // plain number.
        ConvertLuminaireDateOfManufactureFromBytes(input,
                                                   model);

        model.NominalInputPower.Value = DecodeUInt(input.Skip(ConstantTable.qz(6))
                                                        .Take(ConstantTable.qz(6))
                                                        .ToArray());

        model.PowerMinDimLevel.Value = DecodeUInt(input.Skip(ConstantTable.qz(0))
                                                       .Take(ConstantTable.qz(6))
                                                       .ToArray());

        model.MinAcMainsVoltage.Value = DecodeUInt(input.Skip(ConstantTable.qz(4))
                                                        .Take(ConstantTable.qz(6))
                                                        .ToArray());

        model.MaxAcMainsVoltage.Value = DecodeUInt(input.Skip(ConstantTable.qz(11))
                                                        .Take(ConstantTable.qz(6))
                                                        .ToArray());

        model.NominalLightOutput.Value = DecodeUInt(input.Skip(ConstantTable.qz(13))
                                                         .Take(ConstantTable.qz(5))
                                                         .ToArray());

        model.Cri.Value = DecodeUInt(input.Skip(ConstantTable.qz(7))
                                          .Take(ConstantTable.qz(3))
                                          .ToArray());

        model.Cct.Value = DecodeUInt(input.Skip(ConstantTable.qz(9))
                                          .Take(ConstantTable.qz(6))
                                          .ToArray());

        model.DistributionType.Value = DecodeUInt(input.Skip(ConstantTable.qz(15))
                                                       .Take(ConstantTable.qz(3))
                                                       .ToArray());

        model.LuminaireColor.Value = DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(27))
                                                             .Take(ConstantTable.qz(28))
                                                             .ToArray());

        model.LuminaireIdentification.Value = DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(24))
                                                                      .Take(ConstantTable.qz(29))
                                                                      .ToArray());

        // Additional info is read only when the parameter's Max exceeds a ConstantTable threshold.
        // It then takes every byte from its offset to the end of the input, so its length follows
        // the input length. GetAxisObjectOfModel applies the same test when writing.
        if (Convert.ToInt32(model.AdditionalInfo.Max) > ConstantTable.qz(2))
        {
            model.AdditionalInfo.Value = DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(30))
                                                                 .ToArray());
        }
    }

    /// <summary>
    /// Writes the date first and then each field at the offsets ParseRecord reads, into the buffer
    /// passed by reference. Additional info is left to the caller.
    /// </summary>
    internal void WriteRecord(ref byte[] outputBytes,
                              OemTraceabilityViewModelData model,
                              bool toFeatureFile)
    {
        ConvertLuminaireDateOfManufactureToBytes(ref outputBytes,
                                                 model,
                                                 toFeatureFile);

        // BitConverter.GetBytes follows the machine's byte order, which is little-endian on common
        // platforms. Convert.ToUInt16 throws OverflowException for negative values or values above
        // 65535, so an out-of-range value stops the export.
        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.NominalInputPower.Value)),
                     ConstantTable.qz(6),
                     ref outputBytes,
                     ConstantTable.qz(3) != 0);

        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.PowerMinDimLevel.Value)),
                     ConstantTable.qz(0),
                     ref outputBytes,
                     ConstantTable.qz(3) != 0);

        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.MinAcMainsVoltage.Value)),
                     ConstantTable.qz(4),
                     ref outputBytes,
                     ConstantTable.qz(3) != 0);

        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.MaxAcMainsVoltage.Value)),
                     ConstantTable.qz(11),
                     ref outputBytes,
                     ConstantTable.qz(3) != 0);

        // Light output is converted as a 32-bit value and only its first bytes are kept. With
        // little-endian order those are the low-order bytes: 70000 (0x00011170) gives 70 11 01 00
        // before trimming, so a value needing more than the kept bytes loses its high part.
        var nominalLightOutput =
            BitConverter.GetBytes(Convert.ToUInt32(model.NominalLightOutput.Value))
                        .Take(ConstantTable.qz(5))
                        .ToArray();

        WriteBytesAt(nominalLightOutput,
                     ConstantTable.qz(13),
                     ref outputBytes,
                     ConstantTable.qz(3) != 0);

        // Single-byte fields go through SetByte, and Convert.ToByte throws OverflowException for
        // values below 0 or above 255.
        SetByte(Convert.ToByte(model.Cri.Value),
                ConstantTable.qz(7),
                ref outputBytes);

        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.Cct.Value)),
                     ConstantTable.qz(9),
                     ref outputBytes,
                     ConstantTable.qz(3) != 0);

        SetByte(Convert.ToByte(model.DistributionType.Value),
                ConstantTable.qz(15),
                ref outputBytes);

        // Colour uses the EncodeAscii helper, while identification uses Encoding.ASCII directly,
        // which replaces any non-ASCII character with '?'.
        WriteBytesAt(EncodeAscii(model.LuminaireColor.Value),
                     ConstantTable.qz(27),
                     ref outputBytes,
                     ConstantTable.qz(2) != 0);

        WriteBytesAt(Encoding.ASCII.GetBytes(model.LuminaireIdentification.Value),
                     ConstantTable.qz(24),
                     ref outputBytes,
                     ConstantTable.qz(2) != 0);
    }

    /// <summary>
    /// With the dynamic indicator set, a feature-file export stores no date and any other export
    /// stores TimestampFormatter.FormatNow(). Otherwise the user's trimmed value is used.
    /// </summary>
    private static void ConvertLuminaireDateOfManufactureToBytes(ref byte[] outputBytes,
                                                                 OemTraceabilityViewModelData model,
                                                                 bool toFeatureFile)
    {
        var dateString = model.UseDynamicDateIndicator.Value
                             ? toFeatureFile
                                   ? string.Empty
                                   : TimestampFormatter.FormatNow()
                             : model.LuminaireDateOfManufacture.Value
                                    .Trim();

        // An empty string writes the same marker byte to both the year and the week positions.
        // ConvertLuminaireDateOfManufactureFromBytes reads that back as an empty date.
        if (string.IsNullOrEmpty(dateString))
        {
            SetByte((byte)ConstantTable.qz(17),
                    ConstantTable.qz(2),
                    ref outputBytes);
            SetByte((byte)ConstantTable.qz(17),
                    ConstantTable.qz(3),
                    ref outputBytes);
            return;
        }

        // Year and week are fixed-position substrings parsed as decimal bytes. A string too short
        // for them throws ArgumentOutOfRangeException, and non-digits throw FormatException, so
        // the string must already match the expected layout.
        var year = Convert.ToByte(dateString.Substring(ConstantTable.qz(2),
                                                       ConstantTable.qz(6)));
        var week = Convert.ToByte(dateString.Substring(ConstantTable.qz(6),
                                                       ConstantTable.qz(6)));

        SetByte(year,
                ConstantTable.qz(2),
                ref outputBytes);
        SetByte(week,
                ConstantTable.qz(3),
                ref outputBytes);
    }

    /// <summary>
    /// Reverses the date encoding. A marker in both bytes gives an empty date, and a marker in one
    /// byte blanks only that half. Each number is left-padded to a fixed width with a ConstantTable
    /// character, so the halves line up with the substrings the encoder reads.
    /// </summary>
    private static void ConvertLuminaireDateOfManufactureFromBytes(byte[] input,
                                                                   OemTraceabilityViewModelData model)
    {
        var yearValue = DecodeUInt(input.Skip(ConstantTable.qz(2))
                                        .Take(ConstantTable.qz(3))
                                        .ToArray());

        var weekValue = DecodeUInt(input.Skip(ConstantTable.qz(3))
                                        .Take(ConstantTable.qz(3))
                                        .ToArray());

        if (ConstantTable.qz(17).Equals(yearValue) &&
            ConstantTable.qz(17).Equals(weekValue))
        {
            model.LuminaireDateOfManufacture.Value = string.Empty;
            return;
        }

        var yearString = ConstantTable.qz(17).Equals(yearValue)
                             ? string.Empty
                             : yearValue
                                .ToString();

        var weekString = ConstantTable.qz(17).Equals(weekValue)
                             ? string.Empty
                             : weekValue
                                .ToString();

        model.LuminaireDateOfManufacture.Value =
            string.Concat(yearString.PadLeft(ConstantTable.qz(6), (char)ConstantTable.qz(8)),
                          weekString.PadLeft(ConstantTable.qz(6), (char)ConstantTable.qz(8)));
    }

    /// <summary>
    ///     Mapping the Parameters of the ViewModel to the Parameter Bytes
    /// </summary>
    /// <param name="model">The OemTraceabilityViewModelData data from the UI</param>
    /// <returns>The bytes of the mapping from the params to the bytearray</returns>
    private byte[] GetAxisObjectOfModel(OemTraceabilityViewModelData model,
                                        bool toFeatureFile = true)
    {
        // The buffer length comes from AdditionalInfoLength, and a new array starts zeroed, so any
        // byte that neither WriteRecord nor the additional-info step writes stays zero in the
        // export.
        var outputBytes = new byte[model.AdditionalInfoLength];

        WriteRecord(ref outputBytes,
                    model,
                    toFeatureFile);

        // This is the same threshold test as in ParseRecord, so additional info is written only
        // for models whose parse would also read it back.
        if (Convert.ToInt32(model.AdditionalInfo.Max) > ConstantTable.qz(2))
        {
            // Encoding.ASCII turns any non-ASCII character into '?'.
            var additionalInfo = Encoding.ASCII.GetBytes(model.AdditionalInfo.Value);

            WriteBytesAt(additionalInfo,
                         ConstantTable.qz(30),
                         ref outputBytes,
                         ConstantTable.qz(2) != 0);
        }

        return outputBytes;
    }
}
