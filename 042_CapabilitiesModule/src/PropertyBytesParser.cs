/*
 * Turns a dictionary of raw capability bytes, keyed by ConfigurationParameter, into typed values
 * on a DeviceProperties object. ApplyCapabilities is the entry point. For each property it calls
 * one of the private getters, which look up the parameter through the GetProperty overloads and
 * decode the bytes as a flag, a big-endian integer, a byte, a ushort or one of several enums. The
 * scalar getters return null when their parameters are absent, and most throw ArgumentException
 * when the byte count does not fit. Some values combine two parameters, whose byte lists are
 * joined in the order the parameters are passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CapabilitiesModule;
using DeviceLayerInterface;
using Utility;

/// <summary>
/// Stateless static helper: nothing is cached between calls. The only data it changes are
/// deviceProperties and, through the test-id mask reversal, two entries of the input dictionary.
/// </summary>
internal static class PropertyBytesParser
{
    /// <summary>
    /// Copies decoded values from propertiesAsBytes onto deviceProperties. Each assignment stores
    /// whatever its getter returns, so a parameter missing from the dictionary assigns null; only
    /// the two test-id masks are skipped when absent. The getters run in source order. A malformed
    /// entry throws out of the method, so properties assigned before it are already changed and
    /// those after it are untouched.
    /// </summary>
    internal static void ApplyCapabilities(
        Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes,
        DeviceProperties deviceProperties,
        CapabilitiesMode mode = CapabilitiesMode.Default)
    {
        // Only CapabilitiesMode.Safe is handled separately; Default and any other mode value fall
        // into the default branch.
        switch (mode)
        {
            case CapabilitiesMode.Safe:

                // Safe mode writes just these two flags and leaves every other member of
                // deviceProperties as it was, so a Safe call after a full one keeps the earlier
                // full values.
                deviceProperties.SupportsOemWriteProtection = GetProperty(propertiesAsBytes, ConfigurationParameter.SystemOemWriteProtection);
                deviceProperties.WelvilorPerFeatureSupported = GetProperty(propertiesAsBytes, ConfigurationParameter.WelvilorPerFeatureSupported);

                break;
            default:

                // MinimumDimLevel and MinDimLvl1To10VMin both read MinimumDimLevel, so they always hold the
                // same value.
                deviceProperties.MinimumDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MinimumDimLevel);
                // Integer values accept one to four bytes, most significant first; a
                // MinimumAstValue of [0x01, 0x2C] becomes 300.
                deviceProperties.MinimumAstValue = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MinimumAstValue);
                deviceProperties.MaximumAstValue = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MaximumAstValue);
                // StoreSubmbToNvramViaCommandEntry and StoreSubmbToNvramViaSpecificCommandMemorybank are read together. Their byte lists are joined in that order,
                // so the result depends on which of the two are present.
                deviceProperties.StoreSubmbToNvram = GetStoreSubmbToNvramProperty(propertiesAsBytes, ConfigurationParameter.StoreSubmbToNvramViaCommandEntry, ConfigurationParameter.StoreSubmbToNvramViaSpecificCommandMemorybank);
                // Flags must be exactly one byte: 1 gives true, any other byte value gives false,
                // and an absent parameter gives null.
                deviceProperties.AutoResetEnergyConsumedEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.AutoResetEnergyConsumed);
                deviceProperties.FirmwareUpdateUsingUuFileEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.FirmwareUpdateUsingUuFile);

                // MaximumNominalCurrent is also read into DiagnosticsMaximumNominalCurrent, so both hold the same
                // value.
                deviceProperties.AocMinCurrent = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MinimumNominalCurrent);
                deviceProperties.AocMaxCurrent = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MaximumNominalCurrent);
                // Only bytes 0, 1 and 2 map to an AocEnablingMode; any other single byte yields
                // null, the same as an absent parameter.
                deviceProperties.AocEnablingMode = GetAocEnablingMode(propertiesAsBytes, ConfigurationParameter.AocEnablingMode);
                deviceProperties.MaxLedVoltage = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MaximumLedVoltage);
                deviceProperties.DimStartStopDelta = GetIntProperty(propertiesAsBytes, ConfigurationParameter.DimStartDimStopMtpDelta);

                deviceProperties.ShutdownTemperatureMtpConfigurable = GetProperty(propertiesAsBytes, ConfigurationParameter.ShutdownTemperatureMtpConfigurable);
                deviceProperties.MinDimLvl1To10VMin = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MinimumDimLevel);
                deviceProperties.HasLedLightEngines = GetProperty(propertiesAsBytes, ConfigurationParameter.HasLedLightEngines);
                deviceProperties.Ntc1Selectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ntc1Selectable);
                deviceProperties.Ntc2Selectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ntc2Selectable);

                deviceProperties.Ntc3Selectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ntc3Selectable);
                deviceProperties.Ntc4Selectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ntc4Selectable);
                deviceProperties.Ntc5Selectable = GetProperty(propertiesAsBytes, ConfigurationParameter.Ntc5Selectable);
                deviceProperties.SupportsZentevikTraceability = GetProperty(propertiesAsBytes, ConfigurationParameter.ZentevikTraceability);
                deviceProperties.SupportsOemReadoutProtection = GetProperty(propertiesAsBytes, ConfigurationParameter.SystemOemReadoutProtection);

                deviceProperties.SupportsOemWriteProtection = GetProperty(propertiesAsBytes, ConfigurationParameter.SystemOemWriteProtection);
                deviceProperties.FeatureSelling = GetProperty(propertiesAsBytes, ConfigurationParameter.FeatureSelling);
                deviceProperties.WelvilorPerFeatureSupported = GetProperty(propertiesAsBytes, ConfigurationParameter.WelvilorPerFeatureSupported);
                // DynadimTimeBasedBit1 supplies the low bit and DynadimTimeBasedBit2 the high bit of a two-bit value.
                deviceProperties.ShowTimeBased = GetDynadimTimeProperty(propertiesAsBytes, ConfigurationParameter.DynadimTimeBasedBit1, ConfigurationParameter.DynadimTimeBasedBit2);
                // DynadimTw and DynadimExtendedFadeTime go through the list-based lookup, so a key
                // present with an empty byte list is treated as absent instead of throwing.
                deviceProperties.ShowTwBased = GetDynadimTwProperty(propertiesAsBytes, ConfigurationParameter.DynadimTw);

                deviceProperties.ShowExtendedFadetime = GetDynadimExtendedFadeTimeProperty(propertiesAsBytes, ConfigurationParameter.DynadimExtendedFadeTime);
                deviceProperties.ShowFadeTime = GetProperty(propertiesAsBytes, ConfigurationParameter.DynadimFadeTime);
                deviceProperties.ShowOverride = GetProperty(propertiesAsBytes, ConfigurationParameter.DynadimOverride);
                deviceProperties.DynadimMaxNumberOfScenes = GetIntProperty(propertiesAsBytes, ConfigurationParameter.DynadimMaxNumerOfScenes);
                deviceProperties.MCDynadimNrOfScenes = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MCDynadimNrOfScenes);

                deviceProperties.LineSwitchShowFadeOptions = GetProperty(propertiesAsBytes, ConfigurationParameter.LineSwitchFadeOnOffDelayTime);
                deviceProperties.EmergencyAllowDimmingAvailable = GetProperty(propertiesAsBytes, ConfigurationParameter.EmergencyAllowDimmingAvailable);
                deviceProperties.EmergencyHasEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.EmergencyHasEnabled);
                deviceProperties.MinDimLvl1To10VCurveSelection = GetProperty(propertiesAsBytes, ConfigurationParameter.ZtvCurveSelection);
                deviceProperties.MinDimLvl1To10VHasEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.OneToTenVoltHasEnabled);

                deviceProperties.MinDimLvl1To10VCurvedSelectable = GetProperty(propertiesAsBytes, ConfigurationParameter.OneToTenVoltCurvedSelectable);
                deviceProperties.MinDimLvl1To8VLinearSelectable = GetProperty(propertiesAsBytes, ConfigurationParameter.OneToEightVoltLinearSelectable);
                deviceProperties.MinDimLvl1To9VLinearSelectable = GetProperty(propertiesAsBytes, ConfigurationParameter.OneToNineVoltLinearSelectable);
                deviceProperties.MinDimLvl1To8VLogSelectable = GetProperty(propertiesAsBytes, ConfigurationParameter.OneToEightVoltLogSelectable);
                deviceProperties.MinDimLvl1To9VReversedLinearSelectable = GetProperty(propertiesAsBytes, ConfigurationParameter.OneToNineVoltReversedLinearSelectable);

                deviceProperties.MinDimLvl0To5VReversedLinearSelectable = GetProperty(propertiesAsBytes, ConfigurationParameter.ZeroToFiveVoltReversedLinearSelectable);
                deviceProperties.HasDimToOff = GetProperty(propertiesAsBytes, ConfigurationParameter.OneTo10VoltDimToOff);
                deviceProperties.HasFastFade = GetProperty(propertiesAsBytes, ConfigurationParameter.OneTo10VoltFastFade);
                deviceProperties.HasDimOffThreshold = GetProperty(propertiesAsBytes, ConfigurationParameter.Switchoffthreshold);
                deviceProperties.HasFadeOnFadeOff = GetProperty(propertiesAsBytes, ConfigurationParameter.OneTo10VoltFadeOnFadeOffTime);

                deviceProperties.MinDimCurrentLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.OneTo10VoltMinDimCurrentLevel);
                // These Has... current-level values are integers rather than flags, so they accept
                // up to four bytes and keep the full number instead of a true/false test.
                deviceProperties.HasMinDimCurrentLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.OneTo10VoltHasMinDimCurrentLevel);
                deviceProperties.HasMinimumMinDimCurrentLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.OneTo10VoltMinimumMinDimCurrentLevel);
                deviceProperties.HasMaximumMinDimCurrentLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.OneTo10VoltMaximumMinDimCurrentLevel);
                deviceProperties.HasDefaultDimCurrentLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.OneTo10VoltDefaultMinDimCurrentLevel);

                deviceProperties.ShowNtcOnLedSetWarningOnAocTab = GetProperty(propertiesAsBytes, ConfigurationParameter.ShowNtcOnLedSetWarningOnAocTab);
                deviceProperties.ShowAocWarningOnNtcOnLedSetTab = GetProperty(propertiesAsBytes, ConfigurationParameter.ShowAocWarningOnNtcOnLedSetTab);
                deviceProperties.LedSetMinResistorValue = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MinimumLedSetResistorValue);
                deviceProperties.LedSetMaxResistorValue = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MaximumLedSetResistorValue);
                deviceProperties.HideEnable = GetProperty(propertiesAsBytes, ConfigurationParameter.DriverTemperatureGuardHideEnable);

                deviceProperties.DtlHideShutdown = GetProperty(propertiesAsBytes, ConfigurationParameter.DriverTemperatureLimitHideLampOff);
                deviceProperties.DtlHideStopDim = GetProperty(propertiesAsBytes, ConfigurationParameter.DriverTemperatureLimitHideStopDim);
                // MaxStartDim/TMaxStart, MaxStopDim/TMaxStop and MaxShutDown/TMaxShutdown read the
                // same parameters, TemperatureMaxStart, TemperatureMaxEnd and TemperatureMaxShutDown, so each pair always matches.
                deviceProperties.MaxStartDim = GetIntProperty(propertiesAsBytes, ConfigurationParameter.TemperatureMaxStart);
                deviceProperties.MaxStopDim = GetIntProperty(propertiesAsBytes, ConfigurationParameter.TemperatureMaxEnd);
                deviceProperties.MaxShutDown = GetIntProperty(propertiesAsBytes, ConfigurationParameter.TemperatureMaxShutDown);

                deviceProperties.TMaxStart = GetIntProperty(propertiesAsBytes, ConfigurationParameter.TemperatureMaxStart);
                deviceProperties.TMaxStop = GetIntProperty(propertiesAsBytes, ConfigurationParameter.TemperatureMaxEnd);
                deviceProperties.TMaxShutdown = GetIntProperty(propertiesAsBytes, ConfigurationParameter.TemperatureMaxShutDown);
                // A new feature list is built from the Cis... flags on every call, so
                // AvailableInterfaces is replaced rather than extended.
                deviceProperties.AvailableInterfaces = GetFeatureList(propertiesAsBytes);
                deviceProperties.BiMinDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.BiMinDimLevel);

                deviceProperties.BiMaxDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.BiMaxDimLevel);
                deviceProperties.TriLine1MinDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.TriLine1MinDimLevel);
                deviceProperties.TriLine1MaxDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.TriLine1MaxDimLevel);
                deviceProperties.TriLine2MinDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.TriLine2MinDimLevel);
                deviceProperties.TriLine2MaxDimLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.TriLine2MaxDimLevel);

                deviceProperties.StepDimmingHasEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.StepDimmingHasEnabled);
                // MaxPowerLevel and SrbMaxPowerLimit both read SrLoadSpecificationMaxPowerLimit.
                deviceProperties.MaxPowerLevel = GetIntProperty(propertiesAsBytes, ConfigurationParameter.SrLoadSpecificationMaxPowerLimit);
                deviceProperties.SrbMaxPowerLimit = GetIntProperty(propertiesAsBytes, ConfigurationParameter.SrLoadSpecificationMaxPowerLimit);
                deviceProperties.SrbEnabledFeatures = GetProperty(propertiesAsBytes, ConfigurationParameter.SrLoadSpecificationEnabledFeatures);
                deviceProperties.SrbHasEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.SrLoadSpecificationHasEnabled);

                deviceProperties.MinLampDetectionDimLevelEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.MinLampDetectionDimLevelEnabled);
                // The channel counts from MultiChannelMaxNumberOfChannels and MultiChannelMinNumberOfChannels are also assigned to the UART channel
                // counts further down.
                deviceProperties.MultiChannelMaxNumberOfChannels = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelMaxNumberOfChannels);
                deviceProperties.MultiChannelMinNumberOfChannels = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelMinNumberOfChannels);
                deviceProperties.MultiChannelAocMaxCurrentSum = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMaxCurrentSum);
                deviceProperties.MultiChannelAocMinCurrentSum = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMinCurrentSum);

                deviceProperties.MultiChannelAocMaxCurrentChannel1 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMaxCurrentChannel1);
                deviceProperties.MultiChannelAocMinCurrentChannel1 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMinCurrentChannel1);
                deviceProperties.MultiChannelAocMaxCurrentChannel2 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMaxCurrentChannel2);
                deviceProperties.MultiChannelAocMinCurrentChannel2 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMinCurrentChannel2);
                deviceProperties.MultiChannelAocMaxCurrentChannel3 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMaxCurrentChannel3);

                deviceProperties.MultiChannelAocMinCurrentChannel3 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMinCurrentChannel3);
                deviceProperties.MultiChannelAocMaxCurrentChannel4 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMaxCurrentChannel4);
                deviceProperties.MultiChannelAocMinCurrentChannel4 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMinCurrentChannel4);
                deviceProperties.MultiChannelAocMaxCurrentChannel5 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMaxCurrentChannel5);
                deviceProperties.MultiChannelAocMinCurrentChannel5 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMinCurrentChannel5);

                deviceProperties.MultiChannelAocMaxCurrentChannel6 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMaxCurrentChannel6);
                deviceProperties.MultiChannelAocMinCurrentChannel6 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocMinCurrentChannel6);
                deviceProperties.MultiChannelAocEnableHide = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelAocEnableHide);
                deviceProperties.AocPwmNumberOfPoints = GetIntProperty(propertiesAsBytes, ConfigurationParameter.AocPwmNumberOfPoints);
                deviceProperties.AocPwmCurrentPoint1 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.AocPwmCurrentPoint1);

                deviceProperties.AocPwmPulseWidthPoint1 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.AocPwmPulseWidthPoint1);
                deviceProperties.AocPwmCurrentPoint2 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.AocPwmCurrentPoint2);
                deviceProperties.AocPwmPulseWidthPoint2 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.AocPwmPulseWidthPoint2);
                deviceProperties.AocPwmCurrentPoint3 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.AocPwmCurrentPoint3);
                deviceProperties.AocPwmPulseWidthPoint3 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.AocPwmPulseWidthPoint3);

                deviceProperties.AocPwmCurrentPoint4 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.AocPwmCurrentPoint4);
                deviceProperties.AocPwmPulseWidthPoint4 = GetIntProperty(propertiesAsBytes, ConfigurationParameter.AocPwmPulseWidthPoint4);
                deviceProperties.SelfContainedEmergencyBatteryType = GetIntProperty(propertiesAsBytes, ConfigurationParameter.SelfContainedEmergencyBatteryType);
                deviceProperties.SelfContainedEmergencyBatteryTypeConfigurable = GetProperty(propertiesAsBytes, ConfigurationParameter.SelfContainedEmergencyBatteryTypeConfigurable);
                // Byte values take the first stored byte and ignore any further ones; there is no
                // size check here as the other getters have.
                deviceProperties.NrOfDmxPersonalities = GetByteProperty(propertiesAsBytes, ConfigurationParameter.NrOfDmxPersonalities);

                deviceProperties.HasSrPsuCurrentSelect = GetProperty(propertiesAsBytes, ConfigurationParameter.SrPsuCurrentSelect);
                deviceProperties.HasSrPsuAutoDisable = GetProperty(propertiesAsBytes, ConfigurationParameter.SrPsuAutoDisable);
                deviceProperties.HasSrPsuHeartBeat = GetProperty(propertiesAsBytes, ConfigurationParameter.SrPsuHeartBeat);
                deviceProperties.HasSrPsuLastGasp = GetProperty(propertiesAsBytes, ConfigurationParameter.SrPsuLastGasp);
                deviceProperties.TouchDimTWEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.TouchAndDimTW);

                deviceProperties.TouchDimEnabled = GetProperty(propertiesAsBytes, ConfigurationParameter.TouchAndDimEnabled);
                deviceProperties.AstUnit = GetByteProperty(propertiesAsBytes, ConfigurationParameter.AstUnit);
                // The CCT AOC limits must be exactly two bytes; any other count throws
                // ArgumentException.
                deviceProperties.CctMinimumAoc = GetUshortProperty(propertiesAsBytes, ConfigurationParameter.CctMinimumAoc);
                deviceProperties.CctMaximumAoc = GetUshortProperty(propertiesAsBytes, ConfigurationParameter.CctMaximumAoc);
                deviceProperties.CctLightOutputControlOptions = GetByteProperty(propertiesAsBytes, ConfigurationParameter.CctLightOutputControlOptions);
                deviceProperties.FccRedWirelessInterfaces = GetByteProperty(propertiesAsBytes, ConfigurationParameter.FccRedWirelessInterface);
                // The cast from byte? to sbyte? keeps null and reinterprets a stored byte as
                // signed, so in an unchecked context 0xFE becomes -2.
                deviceProperties.TxPowerMinimum = (sbyte?)GetByteProperty(propertiesAsBytes, ConfigurationParameter.TxPowerMinimum);
                deviceProperties.TxPowerMaximum = (sbyte?)GetByteProperty(propertiesAsBytes, ConfigurationParameter.TxPowerMaximum);

                deviceProperties.DiagnosticsMaximumNominalCurrent = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MaximumNominalCurrent);
                deviceProperties.MainsStartingVoltage = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MainsStartingVoltage);
                deviceProperties.MainsNominalLowVoltage = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MainsNominalLowVoltage);
                deviceProperties.MainsNominalHighVoltage = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MainsNominalHighVoltage);
                deviceProperties.MainsPerformanceLowVoltage = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MainsPerformanceLowVoltage);
                deviceProperties.MainsPerformanceHighVoltage = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MainsPerformanceHighVoltage);
                deviceProperties.DiagnosticsBinSetNumber = GetIntProperty(propertiesAsBytes, ConfigurationParameter.DiagnosticsBinSetNumber);
                deviceProperties.APLMinPower = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MinAdjustablePowerLimit);
                deviceProperties.APLMaxPower = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MaxAdjustablePowerLimit);
                deviceProperties.FourOf207 = GetByteProperty(propertiesAsBytes, ConfigurationParameter.FourOf207);
                deviceProperties.OneOf207 = GetByteProperty(propertiesAsBytes, ConfigurationParameter.OneOf207);
                deviceProperties.OneOf207PlusOneOf209TC = GetByteProperty(propertiesAsBytes, ConfigurationParameter.OneOf207PlusOneOf209TC);
                deviceProperties.OneOf209RGBWAF = GetByteProperty(propertiesAsBytes, ConfigurationParameter.OneOf209RGBWAF);
                deviceProperties.OneOf209RGBWAFPlusXY = GetByteProperty(propertiesAsBytes, ConfigurationParameter.OneOf209RGBWAFPlusXY);
                deviceProperties.OneOf209TC = GetByteProperty(propertiesAsBytes, ConfigurationParameter.OneOf209TC);
                deviceProperties.ThreeOf207 = GetByteProperty(propertiesAsBytes, ConfigurationParameter.ThreeOf207);
                deviceProperties.TwoOf207 = GetByteProperty(propertiesAsBytes, ConfigurationParameter.TwoOf207);
                deviceProperties.TwoOf209TC = GetByteProperty(propertiesAsBytes, ConfigurationParameter.TwoOf209TC);

                // The mask is only assigned when LptTestIdMask is present, so an absent parameter leaves
                // the previous LptTestIdMask in place.
                if (GetProperty(propertiesAsBytes, ConfigurationParameter.LptTestIdMask, out List<byte> lptTestIdMask))
                {
                    // Reverse works in place on the list held in propertiesAsBytes, so the
                    // dictionary entry itself is reversed and deviceProperties receives that same
                    // list object. For [0x01, 0x02, 0x03], both end up as [0x03, 0x02, 0x01].
                    lptTestIdMask.Reverse();
                    deviceProperties.LptTestIdMask = lptTestIdMask;
                }

                // As with the LPT mask, FccRedTestIdMask is left unchanged when FccRedTestIdMask is absent.
                if (GetProperty(propertiesAsBytes, ConfigurationParameter.FccRedTestIdMask, out List<byte> fccRedTestIdMask))
                {
                    // Same in-place reversal as the LPT mask, so this dictionary entry changes too
                    // and is shared with the FccRedTestIdMask property.
                    fccRedTestIdMask.Reverse();
                    deviceProperties.FccRedTestIdMask = fccRedTestIdMask;
                }

                deviceProperties.UARTMaxNumberOfChannels = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelMaxNumberOfChannels);
                deviceProperties.UARTMinNumberOfChannels = GetIntProperty(propertiesAsBytes, ConfigurationParameter.MultiChannelMinNumberOfChannels);
                deviceProperties.UniDirectionalModbus = GetIntProperty(propertiesAsBytes, ConfigurationParameter.UnidirectionalModbus);
                deviceProperties.BidirectionalModbus = GetIntProperty(propertiesAsBytes, ConfigurationParameter.BidirectionalModbus);
                deviceProperties.DALIOverUART = GetIntProperty(propertiesAsBytes, ConfigurationParameter.DALIOverUART);
                deviceProperties.NrOfProgDipswitchSettings = GetIntProperty(propertiesAsBytes, ConfigurationParameter.NrOfProgDipswitchSettings);

                break;
        }
    }

    /// <summary>
    /// Builds the list of interface identifiers in a fixed order: CisDynadim, CisDali,
    /// CisOneToTenVolt, CisTouchAndDim, CisLineSwitch, CisAmpDim, CisLumistep, CisCodedMains. An
    /// entry is added only when its flag decodes to true; false and absent both skip it. Each flag
    /// goes through the single-byte GetProperty, so a Cis entry that is not exactly one byte throws
    /// ArgumentException.
    /// </summary>
    private static List<string> GetFeatureList(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes)
    {
        var result = new List<string>();

        // Switching on a bool? with only a true case skips both false and null without a separate
        // HasValue check.
        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.CisDynadim))
        {
            case true:
                result.Add(FeatureSet.Dynadim.FeatureId);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.CisDali))
        {
            case true:
                // The CisDali entry adds Strings.LocalizedMessage2 rather than a FeatureSet
                // FeatureId, so its value comes from the string resources.
                result.Add(Strings.LocalizedMessage2);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.CisOneToTenVolt))
        {
            case true:
                result.Add(FeatureSet.MinDimLevelOneToTenVolt.FeatureId);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.CisTouchAndDim))
        {
            case true:
                result.Add(FeatureSet.TouchAndDim.FeatureId);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.CisLineSwitch))
        {
            case true:
                result.Add(FeatureSet.LineSwitch.FeatureId);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.CisAmpDim))
        {
            case true:
                result.Add(FeatureSet.AmpDim.FeatureId);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.CisLumistep))
        {
            case true:
                result.Add(FeatureSet.LumiStep.FeatureId);
                break;
        }

        switch (GetProperty(propertiesAsBytes, ConfigurationParameter.CisCodedMains))
        {
            case true:
                result.Add(FeatureSet.CodedMains.FeatureId);
                break;
        }

        // The returned list is never null; with no true flags it is empty.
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
        // Single-key lookup: an absent parameter returns null before any size check, so only
        // present entries can throw.
        switch (GetProperty(propertiesAsBytes, property, out List<byte> byteList))
        {
            case true:
                break;

            default:
                return null;
        }

        // A present entry must hold exactly one byte; an empty list or a two-byte value throws
        // ArgumentException with LocalizedMessage7.
        switch (byteList.Count)
        {
            case 1:
                break;

            default:
                throw new ArgumentException(Strings.LocalizedMessage7);
        }

        // Only the byte value 1 means true; 0, 2 or 0xFF all give false.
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
        // Both parameters go through the list lookup, which concatenates their bytes in argument
        // order: CommandEntry's bytes first, then SpecificCommand's. With one byte each,
        // CommandEntry=1 and SpecificCommand=0 gives [1, 0]. With only SpecificCommand present
        // holding 1, the list is [1]. Null is returned when neither key has any bytes.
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
                // StoreSubmbToNvramViaCommandEntry by name rather than the storeToNvramViaCommandEntry argument.
                switch (propertiesAsBytes.ContainsKey(ConfigurationParameter.StoreSubmbToNvramViaCommandEntry))
                {
                    case true:
                        // With the CommandEntry key present, the single byte is taken as its
                        // value: 1 gives ViaCommandEntry, anything else NotSupported.
                        return byteList[0] == 1 ? StoreSubmbToNvram.ViaCommandEntry : StoreSubmbToNvram.NotSupported;
                }

                // Reached only when the CommandEntry key is absent, so the byte came from
                // SpecificCommand: 1 gives SpecificCommand, any other value NotSupported.
                switch (byteList[0])
                {
                    case 1:
                        return StoreSubmbToNvram.SpecificCommand;
                    default:
                        return StoreSubmbToNvram.NotSupported;
                }

            // For two bytes, the second one (SpecificCommand's) is checked first and wins: [0, 1]
            // and [1, 1] both give SpecificCommand.
            case 2:
                switch (byteList[1])
                {
                    case 1:
                        return StoreSubmbToNvram.SpecificCommand;
                }

                // Only the exact pair [1, 0] gives ViaCommandEntry; [0, 0] or [1, 2] fall through
                // to NotSupported.
                switch (byteList[0] == 1 && byteList[1] == 0)
                {
                    case true:
                        return StoreSubmbToNvram.ViaCommandEntry;
                }

                return StoreSubmbToNvram.NotSupported;
            // Three or more joined bytes return null instead of throwing as the single-parameter
            // getters do; this happens, for example, when one parameter stores two bytes and the
            // other one.
            default:
                return null;
        }
    }

    /// <summary>
    /// Decodes the AOC enabling mode from a single byte, with the same lookup and size rule as the
    /// flag getter.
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

        // Bytes above 2 are not rejected; they yield null, which the caller cannot tell apart from
        // an absent parameter.
        return null;
    }

    /// <summary>
    /// Combines two one-byte parameters into a two-bit number, with bit1 as the low bit and bit2 as
    /// the high bit, and maps it to DynadimTimeBased.
    /// </summary>
    private static DynadimTimeBased? GetDynadimTimeProperty(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, ConfigurationParameter timeBasedBit1, ConfigurationParameter timeBasedBit2)
    {
        switch (GetProperty(propertiesAsBytes, new List<ConfigurationParameter> { timeBasedBit1, timeBasedBit2 }, out List<byte> byteList))
        {
            case true:
                break;

            default:
                return null;
        }

        // The joined list must have exactly two bytes, which normally means both keys are present
        // with one byte each. If only one key is present, its single byte throws ArgumentException
        // with LocalizedMessage9.
        switch (byteList.Count)
        {
            case 2:
                break;

            default:
                throw new ArgumentException(Strings.LocalizedMessage9);
        }

        // The bytes are weighted 1 and 2 without masking: [0, 1] gives 2 (Enabled), [1, 0] gives 1
        // (Visible), and [2, 0] also gives 2.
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

        // [1, 1] gives 3, which has no case here and returns null, as do any larger sums.
        return null;
    }

    /// <summary>
    /// Reads DynadimTw as a one-byte switch between Hidden (0) and Visible (1).
    /// </summary>
    private static DynadimTwBased? GetDynadimTwProperty(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, ConfigurationParameter DynadimTw)
    {
        // The list overload with one key copies the stored bytes into a new list and reports an
        // empty stored list as absent. Such an entry therefore returns null here instead of
        // failing the size check.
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

        // Any single byte other than 0 or 1 returns null.
        return null;
    }

    /// <summary>
    /// Same decoding as GetDynadimTwProperty: one byte, 0 for Hidden, 1 for Visible, any other
    /// value null, and a size other than one throws ArgumentException.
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
        // Absent parameters return null; present ones are decoded as an unsigned big-endian
        // number.
        switch (GetProperty(propertiesAsBytes, property, out List<byte> byteList))
        {
            case true:
                break;

            default:
                return null;
        }

        switch (byteList.Count)
        {
            // Sizes outside 1 to 4 bytes, including an empty list, throw ArgumentException with
            // LocalizedMessage6. Sizes 1 to 4 match no case and fall through to the loop.
            case int count when count < 1 || count > 4:
                throw new ArgumentException(Strings.LocalizedMessage6);
        }

        var result = 0;
        // Each byte shifts the running value left by 8 bits before being added, so [0x00, 0x01,
        // 0x00] gives 256. With four bytes and a first byte of 0x80 or more, the value exceeds
        // int.MaxValue and, in an unchecked context, comes out negative.
        foreach (var propertyByte in byteList)
        {
            result <<= 8;
            result += propertyByte;
        }

        return result;
    }

    /// <summary>
    /// Requires exactly two bytes, throwing ArgumentException with LocalizedMessage9 otherwise, and
    /// hands them in stored order to Utility.Conversion.ToUShort.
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
    /// Returns the first stored byte of a present parameter, or null when it is absent.
    /// </summary>
    private static byte? GetByteProperty(Dictionary<ConfigurationParameter, List<byte>> propertiesAsBytes, ConfigurationParameter property)
    {
        switch (GetProperty(propertiesAsBytes, property, out List<byte> byteList))
        {
            case true:
                // First throws InvalidOperationException on an empty stored list, not
                // ArgumentException like the other getters.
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
        // Looks the key up with ContainsKey and then the indexer, so a present key yields the
        // dictionary's own list, not a copy. Changes a caller makes to it, such as the test-id
        // mask reversal, show in the dictionary.
        switch (propertiesAsBytes.ContainsKey(property))
        {
            case true:
                byteList = propertiesAsBytes[property];
                return true;

            default:
                // The out parameter must be assigned on every path, so it is set to null when the
                // key is missing; callers read it only after a true result.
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
        // Keys are taken in the order of properties, not of the dictionary, and missing ones are
        // skipped. Their byte lists are concatenated into a fresh list; for keys A=[1] and B=[0,
        // 2] the result is [1, 0, 2].
        byteList = properties.Where(propertiesAsBytes.ContainsKey).SelectMany(property => propertiesAsBytes[property]).ToList();

        // An empty result, from no key present or only empty lists, is reported as absence with a
        // null list, so a present key with no bytes counts as missing here.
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
