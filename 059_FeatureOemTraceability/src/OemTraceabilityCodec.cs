/*
 * Converts the traceability view model to and from a flat byte block, handled either as raw bytes
 * or as a hex string through Conversion. Import first decodes the manufacture date, then reads
 * each field from a fixed offset and width using DecodeUInt or DecodeAsciiTrimmed. Export
 * allocates AdditionalInfoLength zeroed bytes, writes the date, numeric and text fields at the
 * same offsets, and appends AdditionalInfo last. Each export computes its own toFeatureFile flag,
 * which decides how a dynamic date is written.
 */
using FeatureOemTraceability;
using System;
using System.Linq;
using System.Text;
using Utility;

internal class OemTraceabilityCodec : OemTraceabilityEncoder
{
    public override void ImportText(string input, OemTraceabilityViewModelData model)
    {
        // The hex text is turned into bytes, so text import then follows exactly the same decode
        // path as ImportBytes.
        var inputBytes = Conversion.ParseHexStringToByteArray(input);

        DecodeFields(inputBytes, model);
    }

    public override string ExportText(OemTraceabilityViewModelData model)
    {
        // The flag reaches SetBytes: when it is true and the date is dynamic, the no-date marker
        // is written; when it is false, the current timestamp is written.
        var outputBytes = GetRequestMessageBytes(model, ConstantTable.qz(3) != 0);

        var outputStr = Conversion.ParseByteArrayToHexString(outputBytes);

        return outputStr;
    }

    public override void ImportBytes(byte[] input, OemTraceabilityViewModelData model)
    {
        DecodeFields(input, model);
    }

    public override byte[] ExportBytes(OemTraceabilityViewModelData model)
    {
        return GetRequestMessageBytes(model, ConstantTable.qz(2) != 0);
    }

    internal static void DecodeFields(byte[] input, OemTraceabilityViewModelData model)
    {
        // The date bytes are decoded on their own first, and the result does not depend on any
        // later field.
        DecodeDateOfManufacture(input, model);

        #region Mapping from input to model

        // Each field is sliced with Skip(offset).Take(width); if the input is too short, LINQ
        // returns fewer or no bytes without throwing, and the decoder receives whatever is left.
        model.NominalInputPower.Value = 
            DecodeUInt(input.Skip(ConstantTable.qz(6)).Take(ConstantTable.qz(6)).ToArray());

        model.PowerMinDimLevel.Value = 
            DecodeUInt(input.Skip(ConstantTable.qz(0)).Take(ConstantTable.qz(6)).ToArray());

        model.MinAcMainsVoltage.Value = 
            DecodeUInt(input.Skip(ConstantTable.qz(4)).Take(ConstantTable.qz(6)).ToArray());

        model.MaxAcMainsVoltage.Value = 
            DecodeUInt(input.Skip(ConstantTable.qz(11)).Take(ConstantTable.qz(6)).ToArray());

        model.NominalLightOutput.Value = 
            DecodeUInt(input.Skip(ConstantTable.qz(13)).Take(ConstantTable.qz(5)).ToArray());

        model.Cri.Value = 
            DecodeUInt(input.Skip(ConstantTable.qz(7)).Take(ConstantTable.qz(3)).ToArray());

        model.Cct.Value = 
            DecodeUInt(input.Skip(ConstantTable.qz(9)).Take(ConstantTable.qz(6)).ToArray());

        model.DistributionType.Value = 
            DecodeUInt(input.Skip(ConstantTable.qz(15)).Take(ConstantTable.qz(3)).ToArray());

        // Text fields are read as fixed-width slots at the same offsets where EncodeFields writes
        // them with EncodeAscii.
        model.LuminaireColor.Value = 
            DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(27)).Take(ConstantTable.qz(28)).ToArray());

        model.LuminaireIdentification.Value = 
            DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(24)).Take(ConstantTable.qz(29)).ToArray());

        model.LightDistribution.Value = 
            DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(30)).Take(ConstantTable.qz(28)).ToArray());

        model.OemName.Value = 
            DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(31)).Take(ConstantTable.qz(32)).ToArray());

        model.CustomerStockingNumber.Value = 
            DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(33)).Take(ConstantTable.qz(15)).ToArray());

        model.LampCurrentAt100ArcPower.Value = 
            DecodeUInt(input.Skip(ConstantTable.qz(34)).Take(ConstantTable.qz(6)).ToArray());

        model.FreeUseCharacters.Value = 
            DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(35)).Take(ConstantTable.qz(11)).ToArray());

        // AdditionalInfo has no Take, so it runs from its offset to the end of the input. It is
        // decoded only under the same Max guard that GetRequestMessageBytes applies on export.
        if (Convert.ToInt32(model.AdditionalInfo.Max) > ConstantTable.qz(2))
        {
            model.AdditionalInfo.Value = 
                DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(36)).ToArray());
        }

        #endregion
    }

    /// <summary>
    /// The outputBytes array must already be sized to hold every offset. The date bytes are written
    /// first by SetBytes, then each field at the offset its decoder reads.
    /// </summary>
    internal void EncodeFields(ref byte[] outputBytes, OemTraceabilityViewModelData model,
        bool toFeatureFile)
    {
        SetBytes(ref outputBytes, model, toFeatureFile);

        // Convert.ToUInt16 throws OverflowException for values that are negative or above 65535,
        // so a NominalInputPower of 70000 stops the export here. BitConverter writes bytes in
        // machine byte order, and the last argument separates numeric writes from text writes.
        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.NominalInputPower.Value)), 
            ConstantTable.qz(6), ref outputBytes, ConstantTable.qz(3) != 0);

        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.PowerMinDimLevel.Value)), 
            ConstantTable.qz(0), ref outputBytes, ConstantTable.qz(3) != 0);

        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.MinAcMainsVoltage.Value)), 
            ConstantTable.qz(4), ref outputBytes, ConstantTable.qz(3) != 0);

        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.MaxAcMainsVoltage.Value)), 
            ConstantTable.qz(11), ref outputBytes, ConstantTable.qz(3) != 0);

        // The UInt32's four bytes are cut down to the slot width. On a little-endian machine the
        // low-order bytes are kept, so any higher bits that do not fit are dropped without an
        // error.
        WriteBytesAt(BitConverter.GetBytes(
            Convert.ToUInt32(model.NominalLightOutput.Value)).Take(ConstantTable.qz(5)).ToArray(), 
            ConstantTable.qz(13), ref outputBytes, ConstantTable.qz(3) != 0);

        // Convert.ToByte throws OverflowException for values above 255.
        SetByte(Convert.ToByte(model.Cri.Value), ConstantTable.qz(7), ref outputBytes);

        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.Cct.Value)),
            ConstantTable.qz(9), ref outputBytes, ConstantTable.qz(3) != 0);

        SetByte(Convert.ToByte(model.DistributionType.Value), ConstantTable.qz(15), ref outputBytes);

        // These three fields and the text fields below go through EncodeAscii. UTF8 can
        // produce more bytes than there are characters.
        WriteBytesAt(EncodeAscii(model.LuminaireColor.Value), 
            ConstantTable.qz(27), ref outputBytes, ConstantTable.qz(2) != 0);

        WriteBytesAt(EncodeAscii(model.LuminaireIdentification.Value), 
            ConstantTable.qz(24), ref outputBytes, ConstantTable.qz(2) != 0);

        WriteBytesAt(EncodeAscii(model.LightDistribution.Value), 
            ConstantTable.qz(30), ref outputBytes, ConstantTable.qz(2) != 0);

        WriteBytesAt(EncodeAscii(model.OemName.Value), 
            ConstantTable.qz(31), ref outputBytes, ConstantTable.qz(2) != 0);

        WriteBytesAt(EncodeAscii(model.CustomerStockingNumber.Value), 
            ConstantTable.qz(33), ref outputBytes, ConstantTable.qz(2) != 0);

        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.LampCurrentAt100ArcPower.Value)), 
            ConstantTable.qz(34), ref outputBytes, ConstantTable.qz(3) != 0);

        WriteBytesAt(EncodeAscii(model.FreeUseCharacters.Value), 
            ConstantTable.qz(35), ref outputBytes, ConstantTable.qz(2) != 0);
    }

    /// <summary>
    /// The date text is chosen as follows: the trimmed manual value when the indicator is off;
    /// otherwise an empty string for a feature file, or the current time from FormatNow.
    /// </summary>
    private static void SetBytes(ref byte[] outputBytes, OemTraceabilityViewModelData model,
        bool toFeatureFile)
    {
        string placeholder;

        if (!model.UseDynamicDateIndicator.Value)
        {
            placeholder = model.LuminaireDateOfManufacture.Value.Trim();
        }
        else
        {
            placeholder = toFeatureFile ? string.Empty : TimestampFormatter.FormatNow();
        }

        // An empty date is written as the marker value in both the year and week bytes, and
        // DecodeDateOfManufacture reads that pair back as "no date".
        if (string.IsNullOrEmpty(placeholder))
        {
            SetByte((byte)ConstantTable.qz(17), ConstantTable.qz(2), ref outputBytes);
            SetByte((byte)ConstantTable.qz(17), ConstantTable.qz(3), ref outputBytes);

            return;
        }

        // Substring throws ArgumentOutOfRangeException if the text is too short, and
        // Convert.ToByte throws FormatException on non-digit text or OverflowException above 255,
        // so the date text has to follow the validated layout.
        var year = Convert.ToByte(
            placeholder.Substring(ConstantTable.qz(2), ConstantTable.qz(6)));

        var weekNumber = Convert.ToByte(
            placeholder.Substring(ConstantTable.qz(6), ConstantTable.qz(6)));

        SetByte(year, ConstantTable.qz(2), ref outputBytes);
        SetByte(weekNumber, ConstantTable.qz(3), ref outputBytes);
    }

    private static void DecodeDateOfManufacture(byte[] input, OemTraceabilityViewModelData model)
    {
        int year = DecodeUInt(input.Skip(ConstantTable.qz(2)).Take(ConstantTable.qz(3)).ToArray());
        int weekNumber = DecodeUInt(input.Skip(ConstantTable.qz(3)).Take(ConstantTable.qz(3)).ToArray());

        // Only the case where both bytes hold the marker gives an empty date. If just one does,
        // that part becomes empty text and is then padded with the fill character.
        if (year == ConstantTable.qz(17) && weekNumber == ConstantTable.qz(17))
        {
            model.LuminaireDateOfManufacture.Value = string.Empty;

            return;
        }

        var yearText = year == ConstantTable.qz(17) ? string.Empty : year.ToString();
        var weekText = weekNumber == ConstantTable.qz(17) ? string.Empty : weekNumber.ToString();

        // Year and week are each left-padded to the same width and then joined in that order,
        // which is the layout SetBytes slices apart again on export.
        model.LuminaireDateOfManufacture.Value = string.Concat(
            yearText.PadLeft(ConstantTable.qz(6), (char)ConstantTable.qz(8)),
            weekText.PadLeft(ConstantTable.qz(6), (char)ConstantTable.qz(8)));
    }

    /// <summary>
    /// Builds the request message bytes from the model.
    /// </summary>
    /// <param name="model">Current OemTraceability property values.</param>
    /// <param name="toFeatureFile">Boolean flag indicates the bytes used to feature file or fixed data</param>
    /// <returns>The encoded message bytes.</returns>
    private byte[] GetRequestMessageBytes(OemTraceabilityViewModelData model, 
        bool toFeatureFile = true)
    {
        // The array starts zeroed, so any slot that is not written, such as an empty text field,
        // stays zero.
        var outputBytes = new byte[model.AdditionalInfoLength];

        EncodeFields(ref outputBytes, model, toFeatureFile);

        if (Convert.ToInt32(model.AdditionalInfo.Max) > ConstantTable.qz(2))
        {
            // Encoding.ASCII turns characters outside ASCII into '?', so non-ASCII additional text
            // does not round-trip.
            WriteBytesAt(Encoding.ASCII.GetBytes(model.AdditionalInfo.Value),
                ConstantTable.qz(36), ref outputBytes, ConstantTable.qz(2) != 0);
        }

        return outputBytes;
    }
}
