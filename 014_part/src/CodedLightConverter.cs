/*
 * Upgrades coded-light feature data from version 0 to version 1. ConversionPossible decides which
 * source and target versions are accepted. ConvertData then changes data only for a version 0
 * source with a higher target, turning the first row's coded-light text into a hex string of fixed
 * length and setting the version to 1.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System;
using System.Text;
using System.Collections.Generic;
using static Utility.FeatureSet;
using Utility;

class CodedLightConverter : IFeatureConversion
{
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion < 0)
            return false;

        // Versions 0 and 1 accept any target up to 1, but ConvertData only changes data starting
        // at version 0.
        if (data.FeatureVersion <= 1)
            return targetVersion <= 1;

        return false;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        var oldVersion = data.FeatureVersion;

        // Reduces to oldVersion == 0 && targetVersion > 0, so every other accepted pair leaves the
        // data unchanged.
        if (oldVersion < targetVersion && oldVersion == 0 && targetVersion > 0)
            ConvertDataFromVersionZero(data);
    }

    static void ConvertDataFromVersionZero(FeatureData data)
    {
        data.FeatureVersion = 1;

        var infoItem = data.ItemData[CodedLightInjector.CodedLightData];

        // Only row 0 is read and converted.
        var codedLight = (string)infoItem.FeatureData.Rows[0][CodedLightInjector.CodedLightData.ToString()];

        var codedLightBytes = Encoding.ASCII.GetBytes(codedLight);

        // Pads with zero bytes or truncates, so the result is always 5632 bytes. For example, "AB"
        // gives 2 bytes followed by 5630 zeros.
        Array.Resize(ref codedLightBytes, 5632);

        infoItem.FeatureData.Rows[0][CodedLightInjector.CodedLightData.ToString()] = Conversion.ParseByteArrayToHexString(codedLightBytes);
    }
}
