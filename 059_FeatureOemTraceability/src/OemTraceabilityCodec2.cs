/*
 * Converts the oem traceability model to and from a fixed-layout byte payload; the text interface
 * only wraps the same bytes as a hex string. Imports run ReadPayloadFields, which decodes the
 * two-slot manufacture date and then slices the other fields at fixed offsets. Exports run
 * GetOutputRaw, which allocates the payload, has WritePayloadFields write the same fields at the
 * same offsets, and appends the additional-info tail. The toFeatureFile flag matters only for a
 * dynamic manufacture date.
 */
using FeatureOemTraceability;
using System;
using System.Linq;
using System.Text;
using Utility;

/// <summary>
/// Maps the oem traceability model to and from its raw payload
/// </summary>
internal class OemTraceabilityCodec2 : OemTraceabilityEncoder
{
    #region Text interface

    /// <summary>
    /// Parses a hex string into the model
    /// </summary>
    public override void ImportText(string input, OemTraceabilityViewModelData model)
    {
        // The hex string is turned into bytes and then decoded by the same path as ImportBytes.
        byte[] inputBytes = Conversion.ParseHexStringToByteArray(input);
        ReadPayloadFields(inputBytes, model);
    }

    /// <summary>
    /// Gets the model as a hex string
    /// </summary>
    public override string ExportText(OemTraceabilityViewModelData model)
    {
        // Both exports build the payload through GetOutputRaw, each passing its own flag from
        // ConstantTable; that flag only changes how a dynamic manufacture date is written.
        return Conversion.ParseByteArrayToHexString(GetOutputRaw(model, ConstantTable.qz(3) != 0));
    }

    #endregion

    #region Byte interface

    public override void ImportBytes(byte[] input, OemTraceabilityViewModelData model)
    {
        ReadPayloadFields(input, model);
    }

    public override byte[] ExportBytes(OemTraceabilityViewModelData model)
    {
        return GetOutputRaw(model, ConstantTable.qz(2) != 0);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Populates the model from the full payload
    /// </summary>
    internal static void ReadPayloadFields(byte[] input, OemTraceabilityViewModelData model)
    {
        ParseManufactureDate(input, model);

        //Populate the content
        model.NominalInputPower.Value = OemTraceabilityEncoder.DecodeUInt(input.Skip(ConstantTable.qz(6)).Take(ConstantTable.qz(6)).ToArray());
        model.PowerMinDimLevel.Value = OemTraceabilityEncoder.DecodeUInt(input.Skip(ConstantTable.qz(0)).Take(ConstantTable.qz(6)).ToArray());
        model.MinAcMainsVoltage.Value = OemTraceabilityEncoder.DecodeUInt(input.Skip(ConstantTable.qz(4)).Take(ConstantTable.qz(6)).ToArray());
        model.MaxAcMainsVoltage.Value = OemTraceabilityEncoder.DecodeUInt(input.Skip(ConstantTable.qz(11)).Take(ConstantTable.qz(6)).ToArray());
        model.NominalLightOutput.Value = OemTraceabilityEncoder.DecodeUInt(input.Skip(ConstantTable.qz(13)).Take(ConstantTable.qz(5)).ToArray());
        model.Cri.Value = OemTraceabilityEncoder.DecodeUInt(input.Skip(ConstantTable.qz(7)).Take(ConstantTable.qz(3)).ToArray());
        model.Cct.Value = OemTraceabilityEncoder.DecodeUInt(input.Skip(ConstantTable.qz(9)).Take(ConstantTable.qz(6)).ToArray());
        model.DistributionType.Value = OemTraceabilityEncoder.DecodeUInt(input.Skip(ConstantTable.qz(15)).Take(ConstantTable.qz(3)).ToArray());
        model.LuminaireColor.Value = OemTraceabilityEncoder.DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(27)).Take(ConstantTable.qz(28)).ToArray());
        model.LuminaireIdentification.Value = OemTraceabilityEncoder.DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(24)).Take(ConstantTable.qz(29)).ToArray());
        model.LightDistribution.Value = OemTraceabilityEncoder.DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(30)).Take(ConstantTable.qz(28)).ToArray());
        // Additional info is read only when the parameter's Max exceeds qz(2). It has no length of
        // its own and takes every byte from offset qz(31) to the end of the input.
        if (Convert.ToInt32(model.AdditionalInfo.Max) > ConstantTable.qz(2))
        {
            model.AdditionalInfo.Value = OemTraceabilityEncoder.DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(31)).ToArray());
        }
    }

    /// <summary>
    /// Reads the luminaire date of manufacture from the payload
    /// </summary>
    private static void ParseManufactureDate(byte[] input, OemTraceabilityViewModelData model)
    {
        int firstFourBytesAsInt = OemTraceabilityEncoder.DecodeUInt(input.Skip(ConstantTable.qz(2)).Take(ConstantTable.qz(3)).ToArray());
        int secondFourBytesAsInt = OemTraceabilityEncoder.DecodeUInt(input.Skip(ConstantTable.qz(3)).Take(ConstantTable.qz(3)).ToArray());
        // The marker value in both slots means no date was stored, which is what
        // GetLuminaireManufactureDateAsBytes writes for an empty date string.
        if (firstFourBytesAsInt == ConstantTable.qz(17) && secondFourBytesAsInt == ConstantTable.qz(17))
        {
            model.LuminaireDateOfManufacture.Value = string.Empty;
            return;
        }

        string firstFourBytes, secondFourBytes;
        // A slot holding the marker becomes an empty half, which PadLeft then fills entirely with
        // padding, so each half is padded to qz(6) characters.
        firstFourBytes = (firstFourBytesAsInt != ConstantTable.qz(17)) ? firstFourBytesAsInt.ToString() : string.Empty;
        secondFourBytes = (secondFourBytesAsInt != ConstantTable.qz(17)) ? secondFourBytesAsInt.ToString() : string.Empty;
        model.LuminaireDateOfManufacture.Value = firstFourBytes.PadLeft(ConstantTable.qz(6), (char)ConstantTable.qz(8)) + secondFourBytes.PadLeft(ConstantTable.qz(6), (char)ConstantTable.qz(8));
    }

    /// <summary>
    /// Used to produce byte array from the model
    /// </summary>
    /// <param name="outputBytes"></param>
    internal void WritePayloadFields(ref byte[] outputBytes, OemTraceabilityViewModelData model, bool toFeatureFile)
    {
        GetLuminaireManufactureDateAsBytes(ref outputBytes, model, toFeatureFile);
        // Sixteen-bit fields go through Convert.ToUInt16, which throws OverflowException for a
        // value outside 0 to 65535 instead of truncating it.
        OemTraceabilityEncoder.WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.NominalInputPower.Value)), ConstantTable.qz(6), ref outputBytes, ConstantTable.qz(3) != 0);
        OemTraceabilityEncoder.WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.PowerMinDimLevel.Value)), ConstantTable.qz(0), ref outputBytes, ConstantTable.qz(3) != 0);
        OemTraceabilityEncoder.WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.MinAcMainsVoltage.Value)), ConstantTable.qz(4), ref outputBytes, ConstantTable.qz(3) != 0);
        OemTraceabilityEncoder.WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.MaxAcMainsVoltage.Value)), ConstantTable.qz(11), ref outputBytes, ConstantTable.qz(3) != 0);
        // Light output is converted to four bytes and only the first qz(5) are written, matching
        // the qz(5)-byte slice that ReadPayloadFields decodes at qz(13).
        OemTraceabilityEncoder.WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt32(model.NominalLightOutput.Value)).Take(ConstantTable.qz(5)).ToArray(), ConstantTable.qz(13), ref outputBytes, ConstantTable.qz(3) != 0);
        // Cri and DistributionType are stored as a single byte, so Convert.ToByte throws
        // OverflowException for a value above 255.
        OemTraceabilityEncoder.SetByte(Convert.ToByte(model.Cri.Value), ConstantTable.qz(7), ref outputBytes);
        OemTraceabilityEncoder.WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.Cct.Value)), ConstantTable.qz(9), ref outputBytes, ConstantTable.qz(3) != 0);
        OemTraceabilityEncoder.SetByte(Convert.ToByte(model.DistributionType.Value), ConstantTable.qz(15), ref outputBytes);
        OemTraceabilityEncoder.WriteBytesAt(OemTraceabilityEncoder.EncodeAscii(model.LuminaireColor.Value), ConstantTable.qz(27), ref outputBytes, ConstantTable.qz(2) != 0);
        OemTraceabilityEncoder.WriteBytesAt(OemTraceabilityEncoder.EncodeAscii(model.LuminaireIdentification.Value), ConstantTable.qz(24), ref outputBytes, ConstantTable.qz(2) != 0);
        OemTraceabilityEncoder.WriteBytesAt(OemTraceabilityEncoder.EncodeAscii(model.LightDistribution.Value), ConstantTable.qz(30), ref outputBytes, ConstantTable.qz(2) != 0);
    }

    /// <summary>
    /// Writes the luminaire date of manufacture into the byte array
    /// </summary>
    /// <param name="outputBytes"></param>
    /// <param name="model"></param>
    /// <param name="toFeatureFile"></param>
    private static void GetLuminaireManufactureDateAsBytes(ref byte[] outputBytes, OemTraceabilityViewModelData model, bool toFeatureFile)
    {
        string luminaireDateOfManufacturerString;
        // With a dynamic date the stored value is ignored. A feature-file export leaves the date
        // empty, and any other export stamps the current time from TimestampFormatter.
        if (model.UseDynamicDateIndicator.Value)
        {
            luminaireDateOfManufacturerString = toFeatureFile ? string.Empty : TimestampFormatter.FormatNow();
        }
        else
        {
            luminaireDateOfManufacturerString = model.LuminaireDateOfManufacture.Value.Trim();
        }

        // An empty date, including a stored value that is blank once trimmed, is encoded as the
        // marker in both slots. ParseManufactureDate turns that back into an empty string.
        if (string.IsNullOrEmpty(luminaireDateOfManufacturerString))
        {
            OemTraceabilityEncoder.SetByte((byte)ConstantTable.qz(17), ConstantTable.qz(2), ref outputBytes);
            OemTraceabilityEncoder.SetByte((byte)ConstantTable.qz(17), ConstantTable.qz(3), ref outputBytes);
            return;
        }

        // Each half of the date string is a qz(6)-character substring parsed as a decimal byte. A
        // string that is too short makes Substring throw ArgumentOutOfRangeException, and text
        // that is not a number from 0 to 255 throws from Convert.ToByte.
        byte fourBytes = Convert.ToByte(luminaireDateOfManufacturerString.Substring(ConstantTable.qz(2), ConstantTable.qz(6)));
        byte secondFourBytes = Convert.ToByte(luminaireDateOfManufacturerString.Substring(ConstantTable.qz(6), ConstantTable.qz(6)));

        OemTraceabilityEncoder.SetByte(fourBytes, ConstantTable.qz(2), ref outputBytes);
        OemTraceabilityEncoder.SetByte(secondFourBytes, ConstantTable.qz(3), ref outputBytes);
    }

    /// <summary>
    /// Used to produce byte array from the model
    /// </summary>
    /// <returns></returns>
    private byte[] GetOutputRaw(OemTraceabilityViewModelData model, bool toFeatureFile = true)
    {
        // The buffer is sized from AdditionalInfoLength and starts zero-filled before any field is
        // written into it.
        byte[] outputBytes = new byte[model.AdditionalInfoLength];
        WritePayloadFields(ref outputBytes, model, toFeatureFile);

        // The tail is written at qz(31) under the same Max condition used when reading, so import
        // and export agree on whether it exists.
        if (Convert.ToInt32(model.AdditionalInfo.Max) > ConstantTable.qz(2))
        {
            OemTraceabilityEncoder.WriteBytesAt(Encoding.ASCII.GetBytes(model.AdditionalInfo.Value), ConstantTable.qz(31), ref outputBytes, ConstantTable.qz(2) != 0);
        }
        return outputBytes;
    }

    #endregion
}
