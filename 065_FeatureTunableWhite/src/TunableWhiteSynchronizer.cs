/*
 * Copies tunable-white values read from a device into a feature view model. ApplyViewModel uses
 * FeatureVersion to pick which view-model type the model must be. It casts the properties to
 * IPropertiesTunableWhite and passes both to one of two OnlineParameteres overloads. Each overload
 * runs the same three steps in order: copy the CCT warning limits, copy the cool, warm and general
 * parameters, then rebuild the light-output-over-Tc choice list and set its status. Only values
 * the device reported are copied, so missing readings leave the model as it was.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureTunableWhite;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;



/// <summary>
/// Holds no state: every member is static and touches only the arguments it is given.
/// </summary>
internal static class TunableWhiteSynchronizer
{
    #region Method

    /// <summary>
    /// Throws for a null model, or for a model whose type does not match its FeatureVersion.
    /// Properties that do not implement IPropertiesTunableWhite become null through the as cast,
    /// and the model is then returned without changes.
    /// </summary>
    internal static void ApplyViewModel( IDeviceProperties properties, FeatureViewModel model )
    {
        // The model is checked before FeatureVersion is read, since reading it from null would
        // throw a NullReferenceException instead.
        if ( model == null ) { throw new ArgumentException( FeatureGenericStrings.Validator_ViewModelIsNull ); }

        switch ( model.FeatureVersion )
        {
            // Version 4 must carry TunableWhiteViewModelData; its overloads also copy PowerOnTc
            // and SystemFailureTc and set TcCoolest and TcWarmest.
            case 4  :
                {
                    if ( !( model is TunableWhiteViewModelData options ) ) { throw new InvalidCastException( string.Format( FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId ) ); }
                    // The compile-time types of the cast properties and of options select the
                    // overload that matches this model type.
                    OnlineParameteres( properties as IPropertiesTunableWhite, options );
                }
                break;

            // Every version other than 4, lower or higher, expects
            // TunableWhiteWithoutDALI209ViewModelData; any other model type throws
            // InvalidCastException naming the feature id.
            default :
                {
                    if ( !( model is TunableWhiteWithoutDALI209ViewModelData options ) ) { throw new InvalidCastException( string.Format( FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId ) ); }
                    OnlineParameteres( properties as IPropertiesTunableWhite, options );
                }
                break;
        }
    }

    /// <summary>
    /// SetOutputTemperature runs last, so after it sets the status of LightOutputOverTc nothing
    /// else in this call writes to that parameter.
    /// </summary>
    private static void OnlineParameteres( IPropertiesTunableWhite properties, TunableWhiteViewModelData model )
    {
        // Null means the device properties did not implement the tunable-white interface, so no
        // model value is written.
        if ( properties == null ) { return; }

        SetWarningConstraints( properties, model );
        SetAllParameters( properties, model );
        SetOutputTemperature( properties, model );
    }

    /// <summary>
    /// Each limit is copied only when the device reported it, so a limit already in the model stays
    /// if the reading is missing.
    /// </summary>
    private static void SetWarningConstraints( IPropertiesTunableWhite properties, TunableWhiteViewModelData model )
    {
        ushort? cctMinimumAoc = properties.CctMinimumAoc;

        if ( cctMinimumAoc.HasValue ) { model.CctMinimumAoc = properties.CctMinimumAoc.Value; }

        ushort? cctMaximumAoc = properties.CctMaximumAoc;

        if ( cctMaximumAoc.HasValue ) { model.CctMaximumAoc = properties.CctMaximumAoc.Value; }
    }

    /// <summary>
    /// Cool and warm values are copied first, then the general ones. For each, a null device
    /// property leaves the model parameter's Value as it was.
    /// </summary>
    private static void SetAllParameters( IPropertiesTunableWhite properties, TunableWhiteViewModelData model )
    {
        SetCoolParameters( properties, model );
        SetWarmParameters( properties, model );

        if ( properties.LightOutputOverTc  != null )
            model.LightOutputOverTc                     .Value = properties.LightOutputOverTc   .Value;

        if ( properties.PowerOnTc          != null )
            model.PowerOnTc                             .Value = properties.PowerOnTc           .Value;

        if ( properties.CoolAoc            != null )
            model.CoolAOC                               .Value = properties.CoolAoc             .Value;

        if ( properties.WarmAoc            != null )
            model.WarmAOC                               .Value = properties.WarmAoc             .Value;

        if ( properties.SystemFailureTc    != null )
            model.SystemFailureTc                       .Value = properties.SystemFailureTc     .Value;

        if ( properties.FlexTuneProperties != null )
            model.FlexTuneProperties                    .Value = properties.FlexTuneProperties  .Value;
    }

    private static void SetCoolParameters( IPropertiesTunableWhite properties, TunableWhiteViewModelData model )
    {
        if ( properties.CoolX             != null )
            model.CoolX                   .Value = properties.CoolX                      .Value;

        if ( properties.CoolY             != null )
            model.CoolY                   .Value = properties.CoolY                      .Value;

        if ( properties.TcPhysicalCoolest != null )
        {
            model.TcPhysicalCoolest       .Value = properties.TcPhysicalCoolest          .Value;
            // The same reading also goes into TcCoolest through an explicit ushort cast, so both
            // coolest fields hold the same value after a sync.
            model.TcCoolest               .Value = (ushort)properties.TcPhysicalCoolest  .Value;
        }

        if ( properties.CoolRatedLm       != null )
            model.CoolRatedLm             .Value = properties.CoolRatedLm                .Value;

        if ( properties.CoolRatedCurrent  != null )
            model.CoolRatedCurrent        .Value = properties.CoolRatedCurrent           .Value;
    }

    private static void SetWarmParameters( IPropertiesTunableWhite properties, TunableWhiteViewModelData model )
    {
        if ( properties.WarmX             != null )
            model.WarmX                   .Value = properties.WarmX                      .Value;

        if ( properties.WarmY             != null )
            model.WarmY                   .Value = properties.WarmY                      .Value;

        if ( properties.TcPhysicalWarmest != null )
        {
            model.TcPhysicalWarmest       .Value = properties.TcPhysicalWarmest          .Value;
            // As on the cool side, TcWarmest gets the physical warmest value through a ushort
            // cast.
            model.TcWarmest               .Value = (ushort)properties.TcPhysicalWarmest  .Value;
        }

        if ( properties.WarmRatedLm       != null )
            model.WarmRatedLm             .Value = properties.WarmRatedLm                .Value;

        if ( properties.WarmRatedCurrent  != null )
            model.WarmRatedCurrent        .Value = properties.WarmRatedCurrent           .Value;
    }

    /// <summary>
    /// Rebuilds the selectable light-output list from the device's option byte and sets the error
    /// status for the cases where no usable default entry results.
    /// </summary>
    private static void SetOutputTemperature( IPropertiesTunableWhite properties, TunableWhiteViewModelData model )
    {
        if ( properties.CctLightOutputControlOptions  != null )
        {
            model.CctLightOutputControlOptions             = properties.CctLightOutputControlOptions.Value;

            // The list keeps only the default entries that the option byte allows; see
            // FilterByCctLightOutputControlOptions.
            Dictionary<int, string> lightOutputOverTcList  = FilterByCctLightOutputControlOptions( model.CctLightOutputControlOptions );

            model.LightOutputOverTcList                    = lightOutputOverTcList;

            if ( model.LightOutputOverTcList.Any() )
            {
                KeyValuePair<int, string> defaultKeyValue = model.LightOutputOverTcList.First();
                // The first key must fit in a byte. Key 3 formats as "3" and parses, but 300 or -1
                // fail, which marks the parameter with LocalizedText13 and returns. When parsing
                // succeeds, no status is written here.
                if ( !byte.TryParse( defaultKeyValue.Key.ToString(), out byte defaultKey ) )
                {
                    model.LightOutputOverTc.Status         = ParameterStatus.Error;
                    model.LightOutputOverTc.StatusMessage   = Strings.LocalizedText13;

                    return;
                }
            }
            else
            {
                // An empty filtered list means the option byte allows none of the default entries.
                model.LightOutputOverTc.Status             = ParameterStatus.Error;
                model.LightOutputOverTc.StatusMessage       = Strings.LocalizedText16;
            }
        }
        else
        {
            // With no option byte, the full default list is offered and the byte is stored as 0,
            // but the parameter is still marked as an error.
            model.LightOutputOverTcList                    = TunableWhiteDefaults.LightOutputOverTcList;
            model.CctLightOutputControlOptions             = 0;
            model.LightOutputOverTc.Status                 = ParameterStatus.Error;
            model.LightOutputOverTc.StatusMessage           = Strings.LocalizedText16;
        }
    }

    /// <summary>
    /// Same three steps in the same order as the version-4 overload, applied to the WithoutDALI209
    /// model type.
    /// </summary>
    private static void OnlineParameteres( IPropertiesTunableWhite properties, TunableWhiteWithoutDALI209ViewModelData model )
    {
        if ( properties == null ) { return; }

        SetWarningConstraints( properties, model );
        SetAllParameters( properties, model );
        SetOutputTemperature( properties, model );
    }

    /// <summary>
    /// Same rule as the version-4 overload: a limit is written only when the device reported a
    /// value.
    /// </summary>
    private static void SetWarningConstraints( IPropertiesTunableWhite properties, TunableWhiteWithoutDALI209ViewModelData model )
    {
        ushort? cctMinimumAoc = properties.CctMinimumAoc;

        if ( cctMinimumAoc.HasValue ) { model.CctMinimumAoc = properties.CctMinimumAoc.Value; }

        ushort? cctMaximumAoc = properties.CctMaximumAoc;

        if ( cctMaximumAoc.HasValue ) { model.CctMaximumAoc = properties.CctMaximumAoc.Value; }
    }

    /// <summary>
    /// Unlike the version-4 path, this overload does not copy PowerOnTc or SystemFailureTc.
    /// </summary>
    private static void SetAllParameters( IPropertiesTunableWhite properties, TunableWhiteWithoutDALI209ViewModelData model )
    {
        SetCoolParameters( properties, model );
        SetWarmParameters( properties, model );

        if ( properties.LightOutputOverTc  != null )
            model.LightOutputOverTc                     .Value = properties.LightOutputOverTc   .Value;

        if ( properties.CoolAoc            != null )
            model.CoolAOC                               .Value = properties.CoolAoc             .Value;

        if ( properties.WarmAoc            != null )
            model.WarmAOC                               .Value = properties.WarmAoc             .Value;

        if ( properties.FlexTuneProperties != null )
            model.FlexTuneProperties                    .Value = properties.FlexTuneProperties  .Value;
    }

    private static void SetCoolParameters( IPropertiesTunableWhite properties, TunableWhiteWithoutDALI209ViewModelData model )
    {
        if ( properties.CoolX             != null )
            model.CoolX                   .Value = properties.CoolX                      .Value;

        if ( properties.CoolY             != null )
            model.CoolY                   .Value = properties.CoolY                      .Value;

        // Only the physical coolest value is copied; nothing is written to TcCoolest on this path.
        if ( properties.TcPhysicalCoolest != null )
            model.TcPhysicalCoolest       .Value = properties.TcPhysicalCoolest          .Value;

        if ( properties.CoolRatedLm       != null )
            model.CoolRatedLm             .Value = properties.CoolRatedLm                .Value;

        if ( properties.CoolRatedCurrent  != null )
            model.CoolRatedCurrent        .Value = properties.CoolRatedCurrent           .Value;
    }

    private static void SetWarmParameters( IPropertiesTunableWhite properties, TunableWhiteWithoutDALI209ViewModelData model )
    {
        if ( properties.WarmX             != null )
            model.WarmX                   .Value = properties.WarmX                      .Value;

        if ( properties.WarmY             != null )
            model.WarmY                   .Value = properties.WarmY                      .Value;

        // Only the physical warmest value is copied; nothing is written to TcWarmest on this path.
        if ( properties.TcPhysicalWarmest != null )
            model.TcPhysicalWarmest       .Value = properties.TcPhysicalWarmest          .Value;

        if ( properties.WarmRatedLm       != null )
            model.WarmRatedLm             .Value = properties.WarmRatedLm                .Value;

        if ( properties.WarmRatedCurrent  != null )
            model.WarmRatedCurrent        .Value = properties.WarmRatedCurrent           .Value;
    }

    /// <summary>
    /// Same list-building and status rules as the version-4 overload. Failed byte parse gives
    /// LocalizedText13; an empty list or a missing option byte gives LocalizedText16.
    /// </summary>
    private static void SetOutputTemperature( IPropertiesTunableWhite properties, TunableWhiteWithoutDALI209ViewModelData model )
    {
        if ( properties.CctLightOutputControlOptions  != null )
        {
            model.CctLightOutputControlOptions             = properties.CctLightOutputControlOptions.Value;

            Dictionary<int, string> lightOutputOverTcList  = FilterByCctLightOutputControlOptions( model.CctLightOutputControlOptions );

            model.LightOutputOverTcList                    = lightOutputOverTcList;

            if ( model.LightOutputOverTcList.Any() )
            {
                KeyValuePair<int, string> defaultKeyValue = model.LightOutputOverTcList.First();
                if ( !byte.TryParse( defaultKeyValue.Key.ToString(), out byte defaultKey ) )
                {
                    model.LightOutputOverTc.Status         = ParameterStatus.Error;
                    model.LightOutputOverTc.StatusMessage   = Strings.LocalizedText13;

                    return;
                }
            }
            else
            {
                model.LightOutputOverTc.Status             = ParameterStatus.Error;
                model.LightOutputOverTc.StatusMessage       = Strings.LocalizedText16;
            }
        }
        else
        {
            model.LightOutputOverTcList                    = TunableWhiteDefaults.LightOutputOverTcList;
            model.CctLightOutputControlOptions             = 0;
            model.LightOutputOverTc.Status                 = ParameterStatus.Error;
            model.LightOutputOverTc.StatusMessage           = Strings.LocalizedText16;
        }
    }

    /// <summary>
    /// Walks the default entries in their enumeration order and keeps each one for which
    /// Calculation.IsBitSet accepts its key against availableOptions. ToDictionary puts the
    /// survivors in a new dictionary, so the result is a separate dictionary from the default list.
    /// </summary>
    private static Dictionary<int, string> FilterByCctLightOutputControlOptions( byte availableOptions )
    {
        return TunableWhiteDefaults.LightOutputOverTcList.Where(  option => Calculation.IsBitSet( option.Key, availableOptions ) )
                                                         .ToDictionary( option => option.Key, option => option.Value );
    }

    #endregion
}
