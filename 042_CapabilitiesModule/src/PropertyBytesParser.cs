using System;
using System.Collections.Generic;
using System.Linq;
using CapabilitiesModule;
using DeviceLayerInterface;
using Utility;

internal static class PropertyBytesParser
{
    /// <summary>
    /// Fills deviceProperties from the byte lists keyed by parameter. An absent parameter yields
    /// null for that property. A present one with the wrong byte count throws ArgumentException,
    /// which leaves the properties assigned before it already set.
    /// </summary>
    internal static void ApplyCapabilities(
        Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes,
        DeviceProperties deviceProperties,
        CapabilitiesMode mode = CapabilitiesMode.Default)
    {
        // Any mode other than Safe takes the full default path.
        switch (mode)
        {
            // Safe mode reads only the two protection flags and leaves every other property of
            // deviceProperties unchanged.
            case CapabilitiesMode.Safe:

                deviceProperties.SupportsOemWriteProtection = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf022);
                deviceProperties.WelvilorPerFeatureSupported = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf075);

                break;
            default:

                // MinimumDimLevel and MinDimLvl1To10VMin both read Ccf016, so they always hold the
                // same value.
                deviceProperties.MinimumDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf016);
                deviceProperties.MinimumAstValue = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf012);
                deviceProperties.MaximumAstValue = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf013);
                // Ccf026 and Ccf095 are read together. Their byte lists are joined in that order,
                // so the result depends on which of the two are present.
                deviceProperties.StoreSubmbToNvram = GetStoreSubmbToNvramProperty(propertiesAsBytes, ConfigurationParameter.Ccf026, ConfigurationParameter.Ccf095);
                deviceProperties.AutoResetEnergyConsumedEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf093);
                deviceProperties.FirmwareUpdateUsingUuFileEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf087);

                // Ccf090 is also read into DiagnosticsMaximumNominalCurrent, so both hold the same
                // value.
                deviceProperties.AocMinCurrent = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf089);
                deviceProperties.AocMaxCurrent = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf090);
                deviceProperties.AocEnablingMode = GetAocEnablingMode(propertiesAsBytes, ConfigurationParameter.Ccf119);
                deviceProperties.MaxLedVoltage = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf104);
                deviceProperties.DimStartStopDelta = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf127);

                deviceProperties.ShutdownTemperatureMtpConfigurable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf002);
                deviceProperties.MinDimLvl1To10VMin = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf016);
                deviceProperties.HasLedLightEngines = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf111);
                deviceProperties.Ntc1Selectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf102);
                deviceProperties.Ntc2Selectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf106);

                deviceProperties.Ntc3Selectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf108);
                deviceProperties.Ntc4Selectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf027);
                deviceProperties.Ntc5Selectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf043);
                deviceProperties.SupportsZentevikTraceability = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf001);
                deviceProperties.SupportsOemReadoutProtection = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf069);

                deviceProperties.SupportsOemWriteProtection = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf022);
                deviceProperties.FeatureSelling = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf074);
                deviceProperties.WelvilorPerFeatureSupported = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf075);
                // Ccf042 supplies the low bit and Ccf040 the high bit of a two-bit value.
                deviceProperties.ShowTimeBased = GetDynadimTimeProperty(propertiesAsBytes, ConfigurationParameter.Ccf042, ConfigurationParameter.Ccf040);
                deviceProperties.ShowTwBased = GetDynadimTwProperty(propertiesAsBytes, ConfigurationParameter.Ccf036);

                deviceProperties.ShowExtendedFadetime = GetDynadimExtendedFadeTimeProperty(propertiesAsBytes, ConfigurationParameter.Ccf038);
                deviceProperties.ShowFadeTime = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf031);
                deviceProperties.ShowOverride = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf071);
                deviceProperties.DynadimMaxNumberOfScenes = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf056);
                deviceProperties.MCDynadimNrOfScenes = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf173);

                deviceProperties.LineSwitchShowFadeOptions = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf050);
                deviceProperties.EmergencyAllowDimmingAvailable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf076);
                deviceProperties.EmergencyHasEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf019);
                deviceProperties.MinDimLvl1To10VCurveSelection = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf006);
                deviceProperties.MinDimLvl1To10VHasEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf055);

                deviceProperties.MinDimLvl1To10VCurvedSelectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf070);
                deviceProperties.MinDimLvl1To8VLinearSelectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf034);
                deviceProperties.MinDimLvl1To9VLinearSelectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf044);
                deviceProperties.MinDimLvl1To8VLogSelectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf017);
                deviceProperties.MinDimLvl1To9VReversedLinearSelectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf113);

                deviceProperties.MinDimLvl0To5VReversedLinearSelectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf114);
                deviceProperties.HasDimToOff = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf024);
                deviceProperties.HasFastFade = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf030);
                deviceProperties.HasDimOffThreshold = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf051);
                deviceProperties.HasFadeOnFadeOff = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf033);

                deviceProperties.MinDimCurrentLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf053);
                // These Has* members are ints read as multi-byte values, not one-byte flags.
                deviceProperties.HasMinDimCurrentLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf041);
                deviceProperties.HasMinimumMinDimCurrentLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf039);
                deviceProperties.HasMaximumMinDimCurrentLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf037);
                deviceProperties.HasDefaultDimCurrentLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf035);

                deviceProperties.ShowNtcOnLedSetWarningOnAocTab = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf078);
                deviceProperties.ShowAocWarningOnNtcOnLedSetTab = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf079);
                deviceProperties.LedSetMinResistorValue = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf080);
                deviceProperties.LedSetMaxResistorValue = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf122);
                deviceProperties.HideEnable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf124);

                deviceProperties.DtlHideShutdown = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf126);
                deviceProperties.DtlHideStopDim = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf082);
                // MaxStartDim/TMaxStart, MaxStopDim/TMaxStop and MaxShutDown/TMaxShutdown read the
                // same parameters, Ccf128, Ccf020 and Ccf092, so each pair always matches.
                deviceProperties.MaxStartDim = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf128);
                deviceProperties.MaxStopDim = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf020);
                deviceProperties.MaxShutDown = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf092);

                deviceProperties.TMaxStart = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf128);
                deviceProperties.TMaxStop = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf020);
                deviceProperties.TMaxShutdown = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf092);
                // The feature list is always a new list, empty when no feature flag is present and
                // true.
                deviceProperties.AvailableInterfaces = GetFeatureList(propertiesAsBytes);
                deviceProperties.BiMinDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf047);

                deviceProperties.BiMaxDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf049);
                deviceProperties.TriLine1MinDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf046);
                deviceProperties.TriLine1MaxDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf052);
                deviceProperties.TriLine2MinDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf083);
                deviceProperties.TriLine2MaxDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf054);

                deviceProperties.StepDimmingHasEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf018);
                // MaxPowerLevel and SrbMaxPowerLimit both read Ccf097.
                deviceProperties.MaxPowerLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf097);
                deviceProperties.SrbMaxPowerLimit = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf097);
                deviceProperties.SrbEnabledFeatures = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf098);
                deviceProperties.SrbHasEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf100);

                deviceProperties.MinLampDetectionDimLevelEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf103);
                // The channel counts from Ccf134 and Ccf107 are also assigned to the UART channel
                // counts further down.
                deviceProperties.MultiChannelMaxNumberOfChannels = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf134);
                deviceProperties.MultiChannelMinNumberOfChannels = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf107);
                deviceProperties.MultiChannelAocMaxCurrentSum = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf115);
                deviceProperties.MultiChannelAocMinCurrentSum = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf112);

                deviceProperties.MultiChannelAocMaxCurrentChannel1 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf116);
                deviceProperties.MultiChannelAocMinCurrentChannel1 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf118);
                deviceProperties.MultiChannelAocMaxCurrentChannel2 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf117);
                deviceProperties.MultiChannelAocMinCurrentChannel2 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf120);
                deviceProperties.MultiChannelAocMaxCurrentChannel3 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf125);

                deviceProperties.MultiChannelAocMinCurrentChannel3 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf123);
                deviceProperties.MultiChannelAocMaxCurrentChannel4 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf174);
                deviceProperties.MultiChannelAocMinCurrentChannel4 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf121);
                deviceProperties.MultiChannelAocMaxCurrentChannel5 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf136);
                deviceProperties.MultiChannelAocMinCurrentChannel5 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf133);

                deviceProperties.MultiChannelAocMaxCurrentChannel6 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf175);
                deviceProperties.MultiChannelAocMinCurrentChannel6 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf176);
                deviceProperties.MultiChannelAocEnableHide = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf177);
                deviceProperties.AocPwmNumberOfPoints = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf178);
                deviceProperties.AocPwmCurrentPoint1 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf179);

                deviceProperties.AocPwmPulseWidthPoint1 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf180);
                deviceProperties.AocPwmCurrentPoint2 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf142);
                deviceProperties.AocPwmPulseWidthPoint2 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf181);
                deviceProperties.AocPwmCurrentPoint3 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf182);
                deviceProperties.AocPwmPulseWidthPoint3 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf183);

                deviceProperties.AocPwmCurrentPoint4 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf184);
                deviceProperties.AocPwmPulseWidthPoint4 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf143);
                deviceProperties.SelfContainedEmergencyBatteryType = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf132);
                deviceProperties.SelfContainedEmergencyBatteryTypeConfigurable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf109);
                // Byte properties take the first byte whatever the list's length.
                deviceProperties.NrOfDmxPersonalities = GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf066);

                deviceProperties.HasSrPsuCurrentSelect = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf057);
                deviceProperties.HasSrPsuAutoDisable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf058);
                deviceProperties.HasSrPsuHeartBeat = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf073);
                deviceProperties.HasSrPsuLastGasp = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf060);
                deviceProperties.TouchDimTWEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf059);

                deviceProperties.TouchDimEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf062);
                deviceProperties.AstUnit = GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf061);
                // CCT limits must be exactly two bytes, otherwise ArgumentException.
                deviceProperties.CctMinimumAoc = GetUshortProperty(propertiesAsBytes, ConfigurationParameter.Ccf185);
                deviceProperties.CctMaximumAoc = GetUshortProperty(propertiesAsBytes, ConfigurationParameter.Ccf186);
                deviceProperties.CctLightOutputControlOptions = GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf187);
                deviceProperties.FccRedWirelessInterfaces = GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf110);
                // The cast reinterprets the byte as signed in the default unchecked context, so
                // 0xF6 gives -10 and 0x05 gives 5. A null stays null.
                deviceProperties.TxPowerMinimum = (sbyte?)GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf131);
                deviceProperties.TxPowerMaximum = (sbyte?)GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf135);

                deviceProperties.DiagnosticsMaximumNominalCurrent = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf090);
                deviceProperties.MainsStartingVoltage = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf129);
                deviceProperties.MainsNominalLowVoltage = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf130);
                deviceProperties.MainsNominalHighVoltage = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf091);
                deviceProperties.MainsPerformanceLowVoltage = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf099);
                deviceProperties.MainsPerformanceHighVoltage = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf077);
                deviceProperties.DiagnosticsBinSetNumber = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf072);
                deviceProperties.APLMinPower = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf188);
                deviceProperties.APLMaxPower = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf189);
                deviceProperties.FourOf207 = GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf021);
                deviceProperties.OneOf207 = GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf068);
                deviceProperties.OneOf207PlusOneOf209TC = GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf064);
                deviceProperties.OneOf209RGBWAF = GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf085);
                deviceProperties.OneOf209RGBWAFPlusXY = GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf086);
                deviceProperties.OneOf209TC = GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf028);
                deviceProperties.ThreeOf207 = GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf023);
                deviceProperties.TwoOf207 = GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf063);
                deviceProperties.TwoOf209TC = GetByteProperty(propertiesAsBytes, ConfigurationParameter.Ccf084);

                // The mask is only assigned when Ccf101 is present, so an absent parameter leaves
                // the previous LptTestIdMask in place.
                if (GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf101, out List<byte> lptTestIdMask))
                {
                    // Reverse works in place on the list held in propertiesAsBytes, so the
                    // caller's dictionary sees the reversed order too.
                    lptTestIdMask.Reverse();
                    deviceProperties.LptTestIdMask = lptTestIdMask;
                }

                // As with the LPT mask, FccRedTestIdMask is left unchanged when Ccf105 is absent.
                if (GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf105, out List<byte> fccRedTestIdMask))
                {
                    fccRedTestIdMask.Reverse();
                    deviceProperties.FccRedTestIdMask = fccRedTestIdMask;
                }

                deviceProperties.UARTMaxNumberOfChannels = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf134);
                deviceProperties.UARTMinNumberOfChannels = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf107);
                deviceProperties.UniDirectionalModbus = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf190);
                deviceProperties.BidirectionalModbus = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf191);
                deviceProperties.DALIOverUART = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf192);
                deviceProperties.NrOfProgDipswitchSettings = GetIntProperty(propertiesAsBytes, ConfigurationParameter.Ccf096);

                break;
        }
    }

    /// <summary>
    /// Adds one feature id per flag that is present and equal to 1, in a fixed order. An absent or
    /// false flag adds nothing.
    /// </summary>
    private static List<string> GetFeatureList(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes)
    {
        var result = new List<string>();

        // The switch on bool? matches only true, so both null and false skip the add.
        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf015))
        {
            case true:
                result.Add(FeatureSet.Dynadim.FeatureId);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf011))
        {
            case true:
                // This entry adds a localized string rather than a FeatureSet id.
                result.Add(Strings.LocalizedMessage2);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf008))
        {
            case true:
                result.Add(FeatureSet.MinDimLevelOneToTenVolt.FeatureId);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf032))
        {
            case true:
                result.Add(FeatureSet.TouchAndDim.FeatureId);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf005))
        {
            case true:
                result.Add(FeatureSet.LineSwitch.FeatureId);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf007))
        {
            case true:
                result.Add(FeatureSet.AmpDim.FeatureId);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf045))
        {
            case true:
                result.Add(FeatureSet.LumiStep.FeatureId);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.Ccf081))
        {
            case true:
                result.Add(FeatureSet.CodedMains.FeatureId);
                break;
        }

        return result;
    }

    /// <summary>
    /// Get the device property
    /// </summary>
    /// <param name="propertiesAsBytes">Property as a device property</param>
    /// <param name="property">Property to get</param>
    /// <returns>Value of the property</returns>
    /// <exception cref="System.ArgumentException">Error when the property as a bytes isn't correct</exception>
    private static bool? GetProperty(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, ConfigurationParameter property)
    {
        // An absent parameter gives null rather than false, so callers can tell "not reported"
        // from "reported off".
        switch (GetProperty(propertiesAsBytes, property, out List<byte> byteList))
        {
            case true:
                break;

            default:
                return null;
        }

        // A flag must be exactly one byte. An empty or longer list throws.
        switch (byteList.Count)
        {
            case 1:
                break;

            default:
                throw new ArgumentException(Strings.LocalizedMessage7);
        }

        // Only the value 1 counts as true. 0, 2 or 255 all give false.
        return byteList[0] == 1;
    }

    /// <summary>
    /// Get the device property
    /// </summary>
    /// <param name="propertiesAsBytes">Property as a device property</param>
    /// <param name="storeToNvramViaCommandEntry">Property to get</param>
    /// <param name="storeToNvramSpecificCommand">Property to get</param>
    /// <returns>Value of the property</returns>
    private static StoreSubmbToNvram? GetStoreSubmbToNvramProperty(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, ConfigurationParameter storeToNvramViaCommandEntry, ConfigurationParameter storeToNvramSpecificCommand)
    {
        // The two lists are joined in parameter order with missing ones skipped. With one byte
        // each, a count of 1 means only one parameter was reported, and a count of 2 means both
        // were.
        switch (GetProperty(propertiesAsBytes, new List<ConfigurationParameter> { storeToNvramViaCommandEntry, storeToNvramSpecificCommand }, out List<byte> byteList))
        {
            case true:
                break;

            default:
                return null;
        }

        switch (byteList.Count)
        {
            case 1:
                // With one byte the source is ambiguous, so key presence decides. This checks
                // Ccf026 by name rather than the storeToNvramViaCommandEntry argument.
                switch (propertiesAsBytes.ContainsKey(ConfigurationParameter.Ccf026))
                {
                    case true:
                        return byteList[0] == 1 ? StoreSubmbToNvram.ViaCommandEntry : StoreSubmbToNvram.NotSupported;
                }

                // Here the single byte came from the specific-command parameter: 1 gives
                // SpecificCommand and anything else NotSupported.
                switch (byteList[0])
                {
                    case 1:
                        return StoreSubmbToNvram.SpecificCommand;
                    default:
                        return StoreSubmbToNvram.NotSupported;
                }

            // Byte 0 is the via-command-entry flag and byte 1 the specific-command flag. The
            // specific command wins when both are set, so [1,1] gives SpecificCommand, [1,0]
            // ViaCommandEntry, and [0,0] NotSupported.
            case 2:
                switch (byteList[1])
                {
                    case 1:
                        return StoreSubmbToNvram.SpecificCommand;
                }

                switch (byteList[0] == 1 && byteList[1] == 0)
                {
                    case true:
                        return StoreSubmbToNvram.ViaCommandEntry;
                }

                return StoreSubmbToNvram.NotSupported;
            // Any other joined length, such as when a parameter carries more than one byte, gives
            // null rather than an exception.
            default:
                return null;
        }
    }

    /// <summary>
    /// Maps one byte to the AOC enabling mode. 0, 1 and 2 are recognised, other values give null,
    /// and a length other than one throws.
    /// </summary>
    private static AocEnablingMode? GetAocEnablingMode(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, ConfigurationParameter property)
    {
        switch (GetProperty(propertiesAsBytes, property, out List<byte> byteList))
        {
            case true:
                break;

            default:
                return null;
        }

        switch (byteList.Count)
        {
            case 1:
                break;

            default:
                throw new ArgumentException(Strings.LocalizedMessage7);
        }

        switch (byteList[0])
        {
            case 0:
                return AocEnablingMode.Disabled;

            case 1:
                return AocEnablingMode.Enabled;

            case 2:
                return AocEnablingMode.Selectable;
        }

        return null;
    }

    /// <summary>
    /// Two one-byte bits are combined into a value from 0 to 3. Only 0, 1 and 2 have a meaning.
    /// </summary>
    private static DynadimTimeBased? GetDynadimTimeProperty(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, ConfigurationParameter timeBasedBit1, ConfigurationParameter timeBasedBit2)
    {
        // If only one of the two parameters is present the joined list has one byte, and the count
        // check below throws.
        switch (GetProperty(propertiesAsBytes, new List<ConfigurationParameter> { timeBasedBit1, timeBasedBit2 }, out List<byte> byteList))
        {
            case true:
                break;

            default:
                return null;
        }

        switch (byteList.Count)
        {
            case 2:
                break;

            default:
                throw new ArgumentException(Strings.LocalizedMessage9);
        }

        // The first parameter is the low bit. [1,0] gives 1, Visible; [0,1] gives 2, Enabled;
        // [1,1] gives 3, which falls through to null. Byte values above 1 are not masked, so [2,0]
        // also gives 2.
        int result = byteList[0] + byteList[1] * 2;

        switch (result)
        {
            case 0:
                return DynadimTimeBased.Hidden;

            case 1:
                return DynadimTimeBased.Visible;

            case 2:
                return DynadimTimeBased.Enabled;
        }

        return null;
    }

    /// <summary>
    /// Accepts one byte: 0 Hidden, 1 Visible, anything else null.
    /// </summary>
    private static DynadimTwBased? GetDynadimTwProperty(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, ConfigurationParameter DynadimTw)
    {
        // The list overload is used with a single parameter, so an empty byte list counts as
        // absent and returns null rather than throwing.
        switch (GetProperty(propertiesAsBytes, new List<ConfigurationParameter> { DynadimTw }, out List<byte> byteList))
        {
            case true:
                break;

            default:
                return null;
        }

        switch (byteList.Count)
        {
            case 1:
                break;

            default:
                throw new ArgumentException(Strings.LocalizedMessage9);
        }

        int result = byteList[0];

        switch (result)
        {
            case 0:
                return DynadimTwBased.Hidden;

            case 1:
                return DynadimTwBased.Visible;
        }

        return null;
    }

    /// <summary>
    /// Same rules as the tunable-white mapping: 0 Hidden, 1 Visible, otherwise null. An empty list
    /// is treated as absent.
    /// </summary>
    private static DynadimExtendedFadeTime? GetDynadimExtendedFadeTimeProperty(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, ConfigurationParameter DynadimExtendedFadetime)
    {
        switch (GetProperty(propertiesAsBytes, new List<ConfigurationParameter> { DynadimExtendedFadetime }, out List<byte> byteList))
        {
            case true:
                break;

            default:
                return null;
        }

        switch (byteList.Count)
        {
            case 1:
                break;

            default:
                throw new ArgumentException(Strings.LocalizedMessage9);
        }

        int result = byteList[0];

        switch (result)
        {
            case 0:
                return DynadimExtendedFadeTime.Hidden;

            case 1:
                return DynadimExtendedFadeTime.Visible;
        }

        return null;
    }

    /// <summary>
    /// Get the device property
    /// </summary>
    /// <param name="propertiesAsBytes">Property as a device property</param>
    /// <param name="property">Property to get</param>
    /// <returns>Value of the property</returns>
    /// <exception cref="System.ArgumentException">Error when the property as a bytes isn't correct</exception>
    private static int? GetIntProperty(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, ConfigurationParameter property)
    {
        // An absent parameter gives null. Lengths of 1 to 4 bytes are accepted and anything else
        // throws.
        switch (GetProperty(propertiesAsBytes, property, out List<byte> byteList))
        {
            case true:
                break;

            default:
                return null;
        }

        switch (byteList.Count)
        {
            case int count when count < 1 || count > 4:
                throw new ArgumentException(Strings.LocalizedMessage6);
        }

        // Bytes are read big-endian: [0x01, 0x2C] gives 0x012C = 300. With four bytes and a first
        // byte of 0x80 or more, the shift reaches the sign bit and the result is negative in the
        // default unchecked context.
        var result = 0;
        foreach (var propertyByte in byteList)
        {
            result <<= 8;
            result += propertyByte;
        }

        return result;
    }

    /// <summary>
    /// Requires exactly two bytes and leaves their order to Utility.Conversion.ToUShort.
    /// </summary>
    private static ushort? GetUshortProperty(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, ConfigurationParameter property)
    {
        switch (GetProperty(propertiesAsBytes, property, out List<byte> byteList))
        {
            case true:
                break;

            default:
                return null;
        }

        switch (byteList.Count)
        {
            case 2:
                break;

            default:
                throw new ArgumentException(Strings.LocalizedMessage9);
        }

        return Utility.Conversion.ToUShort(byteList.ToArray());
    }

    /// <summary>
    /// Takes the first byte of any non-empty list and ignores the rest.
    /// </summary>
    private static byte? GetByteProperty(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, ConfigurationParameter property)
    {
        switch (GetProperty(propertiesAsBytes, property, out List<byte> byteList))
        {
            case true:
                return byteList.First();

            default:
                return null;
        }
    }

    /// <summary>
    /// Determine if the property exist on the device property as a byte array and extract result
    /// </summary>
    /// <param name="propertiesAsBytes">Device properties as a byte array</param>
    /// <param name="property">Property to test</param>
    /// <param name="byteList">Result as a byte array</param>
    /// <returns>If the property exist true</returns>
    private static bool GetProperty(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, ConfigurationParameter property, out List<byte> byteList)
    {
        // A present key hands back the stored list itself, not a copy.
        switch (propertiesAsBytes.ContainsKey(property))
        {
            case true:
                byteList = propertiesAsBytes[property];
                return true;

            default:
                byteList = null;
                break;
        }

        return false;
    }

    /// <summary>
    /// Determine if the properties exist on the device property as a byte array and extract result
    /// </summary>
    /// <param name="propertiesAsBytes">Device properties as a byte array</param>
    /// <param name="properties">Properties to test</param>
    /// <param name="byteList">Result as a byte array</param>
    /// <returns>If any of the properties exist true</returns>
    private static bool GetProperty(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, IEnumerable<ConfigurationParameter> properties, out List<byte> byteList)
    {
        // Missing parameters are skipped and the remaining byte lists are concatenated in the
        // order given, so [a] and [b] give [a, b].
        byteList = properties.Where(propertiesAsBytes.ContainsKey).SelectMany(property => propertiesAsBytes[property]).ToList();

        // A key present with an empty list contributes no bytes. If every list is empty, this
        // reports false, the same as if no parameter were present.
        switch (byteList.Count > 0)
        {
            case true:
                return true;

            default:
                byteList = null;
                return false;
        }
    }
}
