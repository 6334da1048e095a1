/*
 * Converts an OEM traceability model to and from a fixed-layout byte payload, either as raw bytes
 * or as text produced and parsed by the Conversion helpers. Decoding runs through ReadPayload:
 * simple numeric fields and flags first, then light source, colour code, manufacture date and the
 * two names, then the trailing additional-info text. Encoding runs through EncodeModel, which
 * fills a fresh buffer in the same order. Every field sits at a fixed offset taken from
 * ConstantTable, so the read and write offsets must stay paired. The only state is the model and
 * the buffer being filled.
 */
using FeatureGenerics;
using FeatureOemTraceability;
using System;
using System.Collections;
using System.Linq;
using Utility;

internal class OemTraceabilityEncoder : OemFieldCodec
{
    /// <summary>
    /// Turns the text into bytes through Conversion, then decodes them exactly as ImportBytes does.
    /// </summary>
    public override void ImportText(string input, OemTraceabilityViewModelData model)
    {
        byte[] inputBytes = Conversion.ParseHexStringToByteArray(input);
        ReadPayload(inputBytes, model);
    }

    public override string ExportText(OemTraceabilityViewModelData model)
    {
        // The two exports take toFeatureFile from different ConstantTable entries; that flag only
        // changes how a dynamic manufacture date is written in WriteComplexFields.
        return Conversion.ParseByteArrayToHexString(this.EncodeModel(model, ConstantTable.qz(3) != 0));
    }

    public override void ImportBytes(byte[] input, OemTraceabilityViewModelData model)
    {
        ReadPayload(input, model);
    }

    public override byte[] ExportBytes(OemTraceabilityViewModelData model)
    {
        return this.EncodeModel(model, ConstantTable.qz(2) != 0);
    }

    /// <summary>
    /// Copies input into output starting at location, writing output elements in place. When the
    /// platform is little-endian and reverse is set, the caller's own input array is reversed as
    /// well, because inputBytes is the same array reference. Writing past the end of output raises
    /// IndexOutOfRangeException.
    /// </summary>
    internal static void WriteBytesAt(byte[] input, int location, ref byte[] output, bool reverse = true)
    {
        byte[] inputBytes = input;

        // At one particular location, an input whose length differs from a given length is copied
        // with an offset.
        if (location == ConstantTable.qz(9) && input.Length != ConstantTable.qz(6))
        {
            if (BitConverter.IsLittleEndian & reverse)
            {
                Array.Reverse(inputBytes);
            }

            // Each output byte takes the input byte a fixed distance further along, so the leading
            // bytes of the possibly reversed input are dropped and fewer bytes are written.
            for (int i = ConstantTable.qz(2); i < inputBytes.Length - ConstantTable.qz(6); i += ConstantTable.qz(3))
            {
                output[location + i] = inputBytes[i + ConstantTable.qz(6)];
            }
        }
        else
        {
            if (BitConverter.IsLittleEndian & reverse)
            {
                Array.Reverse(inputBytes);
            }

            for (int i = ConstantTable.qz(2); i < inputBytes.Length; i += ConstantTable.qz(3))
            {
                output[location + i] = inputBytes[i];
            }
        }
    }

    /// <summary>
    /// Reads each numeric field from its fixed offset and width through DecodeUInt; the offsets
    /// mirror those used in WriteModelFields.
    /// </summary>
    internal static void ReadModelFields(byte[] input, OemTraceabilityViewModelData model)
    {
        model.NominalInputPower.Value = DecodeUInt(input.Take(ConstantTable.qz(6)).ToArray());
        model.MinAcMainsVoltage.Value = DecodeUInt(input.Skip(ConstantTable.qz(6)).Take(ConstantTable.qz(6)).ToArray());
        model.MaxAcMainsVoltage.Value = DecodeUInt(input.Skip(ConstantTable.qz(0)).Take(ConstantTable.qz(6)).ToArray());
        model.InputPowerAtNominalInputPower.Value = DecodeUInt(input.Skip(ConstantTable.qz(4)).Take(ConstantTable.qz(3)).ToArray());
        model.InputPowerAtPhysicalMinLevel.Value = DecodeUInt(input.Skip(ConstantTable.qz(10)).Take(ConstantTable.qz(3)).ToArray());
        model.DaliDimLevelPfZeroDotNine.Value = DecodeUInt(input.Skip(ConstantTable.qz(11)).Take(ConstantTable.qz(3)).ToArray());
        model.DaliDimLevelPfZeroDotEight.Value = DecodeUInt(input.Skip(ConstantTable.qz(12)).Take(ConstantTable.qz(3)).ToArray());
        model.DaliDimLevelPfZeroDotSeven.Value = DecodeUInt(input.Skip(ConstantTable.qz(13)).Take(ConstantTable.qz(3)).ToArray());

        // A BitArray built from bytes numbers the bits from the least significant bit of the first
        // byte, so the two flags are individual bit positions within that slice.
        BitArray flags = new BitArray(input.Skip(ConstantTable.qz(14)).Take(ConstantTable.qz(3)).ToArray());
        model.IndependentOccupancySensorPresent.Value = flags.Get(ConstantTable.qz(2));
        model.ZenmetixDevicePresent.Value = flags.Get(ConstantTable.qz(3));

        model.NominalLightOutput.Value = DecodeUInt(input.Skip(ConstantTable.qz(9)).Take(ConstantTable.qz(6)).ToArray());
        model.Cct.Value = DecodeUInt(input.Skip(ConstantTable.qz(15)).Take(ConstantTable.qz(6)).ToArray());
        model.DistributionType.Value = DecodeUInt(input.Skip(ConstantTable.qz(16)).Take(ConstantTable.qz(3)).ToArray());
    }

    /// <summary>
    /// Writes the numeric fields in the same layout that ReadModelFields expects.
    /// </summary>
    internal void WriteModelFields(ref byte[] outputBytes, OemTraceabilityViewModelData model)
    {
        // Convert.ToUInt16 and Convert.ToByte throw OverflowException when a model value does not
        // fit the field, so an out-of-range value stops the whole export.
        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.NominalInputPower.Value)), ConstantTable.qz(2), ref outputBytes, ConstantTable.qz(3) != 0);
        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.MinAcMainsVoltage.Value)), ConstantTable.qz(6), ref outputBytes, ConstantTable.qz(3) != 0);
        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.MaxAcMainsVoltage.Value)), ConstantTable.qz(0), ref outputBytes, ConstantTable.qz(3) != 0);
        SetByte(Convert.ToByte(model.InputPowerAtNominalInputPower.Value), ConstantTable.qz(4), ref outputBytes);
        SetByte(Convert.ToByte(model.InputPowerAtPhysicalMinLevel.Value), ConstantTable.qz(10), ref outputBytes);
        SetByte(Convert.ToByte(model.DaliDimLevelPfZeroDotNine.Value), ConstantTable.qz(11), ref outputBytes);
        SetByte(Convert.ToByte(model.DaliDimLevelPfZeroDotEight.Value), ConstantTable.qz(12), ref outputBytes);
        SetByte(Convert.ToByte(model.DaliDimLevelPfZeroDotSeven.Value), ConstantTable.qz(13), ref outputBytes);

        // CopyTo writes as many whole bytes as this bit array needs, starting at the flags offset,
        // so unset bits clear any bits already there.
        BitArray flags = new BitArray(ConstantTable.qz(11));
        flags.Set(ConstantTable.qz(2), model.IndependentOccupancySensorPresent.Value);
        flags.Set(ConstantTable.qz(3), model.ZenmetixDevicePresent.Value);
        flags.CopyTo(outputBytes, ConstantTable.qz(14));

        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt32(model.NominalLightOutput.Value)), ConstantTable.qz(9), ref outputBytes, ConstantTable.qz(3) != 0);
        WriteBytesAt(BitConverter.GetBytes(Convert.ToUInt16(model.Cct.Value)), ConstantTable.qz(15), ref outputBytes, ConstantTable.qz(3) != 0);
        SetByte(Convert.ToByte(model.DistributionType.Value), ConstantTable.qz(16), ref outputBytes);
    }

    /// <summary>
    /// Chooses a decoding by slice length. For one length it combines two bytes, for another three,
    /// with the first byte shifted into the highest position. Any other length returns only the
    /// first byte, and an empty array throws IndexOutOfRangeException.
    /// </summary>
    protected static int DecodeUInt(byte[] input)
    {
        int l = input.Length;

        if (l == ConstantTable.qz(6))
        {
            return (input[ConstantTable.qz(2)] << ConstantTable.qz(11)) + input[ConstantTable.qz(3)];
        }

        if (input.Length == ConstantTable.qz(5))
        {
            return input[ConstantTable.qz(2)] << ConstantTable.qz(15) | input[ConstantTable.qz(3)] << ConstantTable.qz(11) | input[ConstantTable.qz(6)];
        }

        return input[ConstantTable.qz(2)];
    }

    /// <summary>
    /// Decodes as ASCII, where bytes outside that range become '?'. The char arrays contain only
    /// default NUL characters, so the result is the chosen piece of the split rather than the full
    /// trimmed text.
    /// </summary>
    protected static string DecodeAsciiTrimmed(byte[] input)
    {
        string[] split = System.Text.Encoding.ASCII.GetString(input).TrimEnd(new char[ConstantTable.qz(3)]).Split(new char[ConstantTable.qz(3)]);
        return split[ConstantTable.qz(2)];
    }

    protected static byte[] EncodeAscii(string input)
    {
        return System.Text.Encoding.ASCII.GetBytes(input);
    }

    /// <summary>
    /// Accepts only a string of one exact length; any other length, or a number that
    /// ushort.TryParse rejects, gives a fresh zero-filled array. A null input throws on the Length
    /// check.
    /// </summary>
    protected static byte[] EncodeDate(string input)
    {
        if (input.Length != ConstantTable.qz(0))
        {
            return new byte[ConstantTable.qz(2)];
        }

        // Two marker bytes are returned when the input has the right length but is only
        // whitespace.
        byte[] result = new byte[ConstantTable.qz(6)];
        result[ConstantTable.qz(2)] = (byte)ConstantTable.qz(17);
        result[ConstantTable.qz(3)] = (byte)ConstantTable.qz(17);

        if (string.IsNullOrWhiteSpace(input))
        {
            return result;
        }

        ushort number;
        if (!ushort.TryParse(input, out number))
        {
            return new byte[ConstantTable.qz(2)];
        }

        // BitConverter gives platform byte order, so after reversing, a little-endian machine
        // yields the most significant byte first, which is the order DecodeDate reassembles.
        result = BitConverter.GetBytes(number);
        Array.Reverse(result);
        return result;
    }

    /// <summary>
    /// The first branch and the last else produce the same padded number. Only a pair of zero bytes
    /// is different: bytes 0 and 0 decode to an empty string.
    /// </summary>
    protected static string DecodeDate(byte[] input)
    {
        if (input[ConstantTable.qz(2)] != ConstantTable.qz(17)
            && input[ConstantTable.qz(3)] != ConstantTable.qz(17)
            && input[ConstantTable.qz(2)] != 0
            && input[ConstantTable.qz(3)] != 0)
        {
            ushort number = (ushort)(input[ConstantTable.qz(3)] | input[ConstantTable.qz(2)] << ConstantTable.qz(11));
            return number.ToString().PadLeft(ConstantTable.qz(0), (char)ConstantTable.qz(8));
        }

        string result;
        if (input[ConstantTable.qz(2)] == 0 && input[ConstantTable.qz(3)] == 0)
        {
            result = string.Empty;
        }
        else
        {
            ushort number = (ushort)(input[ConstantTable.qz(3)] | input[ConstantTable.qz(2)] << ConstantTable.qz(11));
            result = number.ToString().PadLeft(ConstantTable.qz(0), (char)ConstantTable.qz(8));
        }
        return result;
    }

    protected static void SetByte(byte input, int location, ref byte[] output)
    {
        output[location] = input;
    }

    /// <summary>
    /// Decodes in a fixed order, with additional info read last.
    /// </summary>
    private static void ReadPayload(byte[] input, OemTraceabilityViewModelData model)
    {
        ReadModelFields(input, model);
        ReadComplexFields(input, model);
        // Additional info takes every byte from its offset to the end of the payload, with no
        // length limit.
        model.AdditionalInfo.Value = DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(18)).ToArray());
    }

    /// <summary>
    /// First throws InvalidOperationException if the payload ends before the light-source or
    /// colour-code offset.
    /// </summary>
    private static void ReadComplexFields(byte[] input, OemTraceabilityViewModelData model)
    {
        model.LuminaireLightSource.Value = input.Skip(ConstantTable.qz(19)).First();
        model.LuminaireColorCode.Value = input.Skip(ConstantTable.qz(7)).First();

        // Both branches decode the same date slice, so the stored value ends up the same either
        // way. A null value takes the else branch.
        if (model.LuminaireDateOfManufacture.Value == string.Empty)
        {
            ReadDateOfManufacture(input, model);
        }
        else
        {
            model.LuminaireDateOfManufacture.Value = DecodeDate(input.Skip(ConstantTable.qz(20)).Take(ConstantTable.qz(6)).ToArray());
        }

        model.LuminaireManufacturerName.Value = DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(21)).Take(ConstantTable.qz(10)).ToArray());
        model.LuminaireStyle.Value = DecodeAsciiTrimmed(input.Skip(ConstantTable.qz(22)).Take(ConstantTable.qz(5)).ToArray());
    }

    /// <summary>
    /// Writes single-byte codes, the manufacture date and the two ASCII names at their fixed
    /// offsets.
    /// </summary>
    private static void WriteComplexFields(ref byte[] outputBytes, OemTraceabilityViewModelData model, bool toFeatureFile)
    {
        byte lightSourceType = Convert.ToByte(model.LuminaireLightSource.Value);
        SetByte(lightSourceType, ConstantTable.qz(19), ref outputBytes);
        byte colorCode = Convert.ToByte(model.LuminaireColorCode.Value);
        SetByte(colorCode, ConstantTable.qz(7), ref outputBytes);

        string dateOfManufacturing;
        // With the dynamic indicator set, a feature-file export writes an empty date string and
        // any other export writes the current timestamp; the stored date is ignored in both cases.
        if (model.UseDynamicDateIndicator.Value)
        {
            dateOfManufacturing = toFeatureFile ? string.Empty : TimestampFormatter.FormatNow();
        }
        else
        {
            // The stored date is left-padded to the exact length that EncodeDate accepts, so
            // shorter entries are still encoded instead of becoming zero bytes.
            dateOfManufacturing = model.LuminaireDateOfManufacture.Value.PadLeft(ConstantTable.qz(0), (char)ConstantTable.qz(8));
        }
        WriteBytesAt(EncodeDate(dateOfManufacturing), ConstantTable.qz(20), ref outputBytes, ConstantTable.qz(2) != 0);

        // Names are not cut to a slot width: longer text runs into the following bytes, and text
        // past the buffer end throws.
        WriteBytesAt(EncodeAscii(model.LuminaireManufacturerName.Value), ConstantTable.qz(21), ref outputBytes, ConstantTable.qz(2) != 0);
        WriteBytesAt(EncodeAscii(model.LuminaireStyle.Value), ConstantTable.qz(22), ref outputBytes, ConstantTable.qz(2) != 0);
    }

    private static void ReadDateOfManufacture(byte[] input, OemTraceabilityViewModelData model)
    {
        model.LuminaireDateOfManufacture.Value = DecodeDate(input.Skip(ConstantTable.qz(20)).Take(ConstantTable.qz(6)).ToArray());
    }

    /// <summary>
    /// The buffer length comes from model.AdditionalInfoLength, and any byte left unwritten stays
    /// zero. The call order matters because later writes overwrite earlier ones wherever they
    /// overlap.
    /// </summary>
    private byte[] EncodeModel(OemTraceabilityViewModelData model, bool toFeatureFile = true)
    {
        byte[] encodedDataBytes = new byte[model.AdditionalInfoLength];

        this.WriteModelFields(ref encodedDataBytes, model);
        WriteComplexFields(ref encodedDataBytes, model, toFeatureFile);

        byte[] additionalInfo = System.Text.Encoding.ASCII.GetBytes(model.AdditionalInfo.Value);
        // Additional info is written last, so it overwrites any earlier bytes at or after its
        // offset.
        WriteBytesAt(additionalInfo, ConstantTable.qz(18), ref encodedDataBytes, ConstantTable.qz(2) != 0);

        return encodedDataBytes;
    }
}
