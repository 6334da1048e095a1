/*
 * Holds the editable parameters of a four-channel feature: twelve byte parameters, kept in the
 * base class's Parameters dictionary under FeatureSet.Dali207MC keys. Each channel has a fade
 * time, a dimming curve and a setting. The public constructor builds that dictionary first. It
 * then applies limits and start values through the typed getters, and finally hooks the
 * validator's correct and validate methods into the base delegates. Clone goes through a private
 * constructor that rebuilds the dictionary and fills it with base.Copy, while the public Copy and
 * the device comparison accept only instances of this same class. Every getter reads the shared
 * dictionary, so it must be built before any property is used.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDali207MC
{
    /// <summary>
    /// Feature view model data for Dali207MC.
    /// </summary>
    public class Dali207MCViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="Dali207MCViewModelData"/> class.
        /// </summary>
        /// <param name="featureId">String featureId.</param>
        /// <param name="readableName">String Readable Name.</param>
        /// <param name="featureVersion">Int featureVersion.</param>
        /// <param name="featureIdExtension">Nullable int feature id extension.</param>
        public Dali207MCViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // HasEnabled is cleared before the parameters are built; the private copy constructor
            // does not repeat this assignment.
            this.HasEnabled = false;
            // The dictionary must exist before SetChannelRestrictions runs, because that method
            // reaches every parameter through the property getters, which index Parameters;
            // swapping these two calls would make the first lookup fail.
            this.InitializeParameterDictionary();

            // Limits and start values are applied only on this public path, after all twelve
            // parameters exist.
            this.SetChannelRestrictions();
            // Both delegates point at static methods of Dali207MCModelValidator, so every instance
            // shares the same correction and validation logic.
            this.CorrectModelDelegate = Dali207MCModelValidator.CorrectModel;
            this.ValidateModelDelegate = Dali207MCModelValidator.ValidateModel;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Dali207MCViewModelData"/> class.
        /// </summary>
        /// <param name="model">Model of another feature view data.</param>
        private Dali207MCViewModelData(Dali207MCViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The order here is: validate delegate, fresh dictionary, values copied from the
            // source, then correct delegate. SetChannelRestrictions is not called, so this
            // constructor applies no FeatureSet limits itself; the clone holds whatever the fresh
            // dictionary and base.Copy produce.
            this.ValidateModelDelegate = Dali207MCModelValidator.ValidateModel;
            this.InitializeParameterDictionary();
            // base.Copy is called directly, which skips this class's Copy override, so no type
            // check runs and InvokeViewModelChanged is not raised while the clone is still being
            // built.
            base.Copy(model);
            this.CorrectModelDelegate = Dali207MCModelValidator.CorrectModel;
        }

        /// <summary>
        /// Gets Channel fast fade time value property.
        /// </summary>
        #region Custom Input Parameter Properties
        public Parameter<byte> FastFadeTime
        {
            get
            {
                // Looks up the key in Parameters and casts the entry to Parameter<byte>; a missing
                // key throws from the dictionary indexer, and an entry of another type throws
                // InvalidCastException. The other eleven getters follow the same pattern with
                // their own key.
                return (Parameter<byte>)this.Parameters[FeatureSet.Dali207MC.Channel1FastFadeTimeMC];
            }
        }

        /// <summary>
        /// Gets Dimming Curve value property.
        /// </summary>
        public Parameter<byte> DimmingCurve
        {
            get
            {
                // Channel 1 dimming curve, restricted in the first block of
                // SetChannelRestrictions.
                return (Parameter<byte>)this.Parameters[FeatureSet.Dali207MC.Channel1DimmingCurveMC];
            }
        }

        /// <summary>
        /// Gets Channel fast fade time value property.
        /// </summary>
        public Parameter<byte> FastFadeTime2
        {
            get
            {
                // Channel 2 fade time, restricted right after the channel 1 pair.
                return (Parameter<byte>)this.Parameters[FeatureSet.Dali207MC.Channel2FastFadeTimeMC];
            }
        }

        /// <summary>
        /// Gets Dimming Curve value property.
        /// </summary>
        public Parameter<byte> DimmingCurve2
        {
            get
            {
                return (Parameter<byte>)this.Parameters[FeatureSet.Dali207MC.Channel2DimmingCurveMC];
            }
        }

        /// <summary>
        /// Gets Channel fast fade time value property.
        /// </summary>
        public Parameter<byte> FastFadeTime3
        {
            get
            {
                // Channel 3 fade time; its limits are set after the channel 1 and 2 settings in
                // SetChannelRestrictions.
                return (Parameter<byte>)this.Parameters[FeatureSet.Dali207MC.Channel3FastFadeTimeMC];
            }
        }

        /// <summary>
        /// Gets Dimming Curve value property.
        /// </summary>
        public Parameter<byte> DimmingCurve3
        {
            get
            {
                return (Parameter<byte>)this.Parameters[FeatureSet.Dali207MC.Channel3DimmingCurveMC];
            }
        }

        /// <summary>
        /// Gets Channel fast fade time value property.
        /// </summary>
        public Parameter<byte> FastFadeTime4
        {
            get
            {
                // Channel 4 fade time; SetChannelRestrictions sets its limits only when the
                // feature version check passes.
                return (Parameter<byte>)this.Parameters[FeatureSet.Dali207MC.Channel4FastFadeTimeMC];
            }
        }

        /// <summary>
        /// Gets Dimming Curve value property.
        /// </summary>
        public Parameter<byte> DimmingCurve4
        {
            get
            {
                // Channel 4 dimming curve, subject to the same version check as the channel 4 fade
                // time.
                return (Parameter<byte>)this.Parameters[FeatureSet.Dali207MC.Channel4DimmingCurveMC];
            }
        }

        /// <summary>
        /// Gets Channel 1 Setting.
        /// </summary>
        public Parameter<byte> Channel1
        {
            get
            {
                // Per-channel setting, separate from the fade time and dimming curve; all four
                // setting entries share Strings.Channel_N_Setting as their readable name.
                return (Parameter<byte>)this.Parameters[FeatureSet.Dali207MC.ChannelOneSettingsMC];
            }
        }

        /// <summary>
        /// Gets Channel 2 Setting.
        /// </summary>
        public Parameter<byte> Channel2
        {
            get
            {
                return (Parameter<byte>)this.Parameters[FeatureSet.Dali207MC.ChannelTwoSettingsMC];
            }
        }

        /// <summary>
        /// Gets Channel 3 Setting.
        /// </summary>
        public Parameter<byte> Channel3
        {
            get
            {
                return (Parameter<byte>)this.Parameters[FeatureSet.Dali207MC.ChannelThreeSettingsMC];
            }
        }

        /// <summary>
        /// Gets Channel 4 Setting.
        /// </summary>
        public Parameter<byte> Channel4
        {
            get
            {
                // Channel 4 setting; like the other channel 4 parameters it always exists in the
                // dictionary, but its limits depend on the feature version.
                return (Parameter<byte>)this.Parameters[FeatureSet.Dali207MC.ChannelFourSettingsMC];
            }
        }
        #endregion

        /// <summary>
        /// Cloning this instance.
        /// </summary>
        /// <returns>Returns the Cloned instance.</returns>
        public override object Clone()
        {
            // Cloning goes through the private constructor, which builds a new dictionary, so the
            // clone does not share Parameters with this instance.
            return new Dali207MCViewModelData(this);
        }

        /// <summary>
        ///  Copy the feature model.
        /// </summary>
        /// <param name="model">The feature model to copy from.</param>
        public override void Copy(FeatureViewModel model)
        {
            // The as operator yields null both for a null argument and for a view model of another
            // type, so the single check below covers both. For example, passing any other
            // FeatureViewModel subclass throws ArgumentException before any value is copied.
            var Dali207MCViewModelData = model as Dali207MCViewModelData;

            if (Dali207MCViewModelData == null)
            {
                throw new ArgumentException(Strings.MissingFeatureModel);
            }

            // Values are copied by the base class; this override adds only the type check and the
            // change notification.
            base.Copy(model);
            // Listeners are notified after base.Copy has returned, so the notification follows the
            // copied values.
            this.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Determine whether the device and this feature's view model data have the same values.
        /// </summary>
        /// <param name="other">Other feature view model data being compared to this instance.</param>
        /// <param name="compareEnable">Indicates whether the feature enabled parameter should be compared.</param>
        /// <param name="compareConfiguration">Indicates whether the configuration parameters of the device and feature should be compared.</param>
        /// <returns>Bool indicating whether the view model data on the device and feature are the same.</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Unlike Copy, a null or differently typed model is not an error here; it simply
            // counts as unequal.
            var Dali207MCViewModelData = other as Dali207MCViewModelData;
            if (Dali207MCViewModelData == null)
            {
                return false;
            }

            // The two flags are passed through unchanged, so the base comparison decides whether
            // the enabled flag and the configuration parameters take part.
            return base.EqualsWithParams(Dali207MCViewModelData, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Initialising Parameter Dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Replaces Parameters with a new dictionary of twelve entries, each a Parameter<byte>
            // whose valueName equals its key, which is the key the getters look up. Every entry is
            // created with canClip true, checkMaskMinus1 false and
            // FeatureSet.Channel1FastFadeTimeMCVisibleBits as its mask. Because a fresh dictionary
            // is assigned, calling this again discards all current values. The method is sealed,
            // so subclasses cannot change which parameters exist.
            this.Parameters = new Dictionary<string, FeatureGenerics.ViewModel.Parameter>
            {
                {
                    FeatureSet.Dali207MC.Channel1FastFadeTimeMC,
                    new Parameter<byte>(
                        valueName: FeatureSet.Dali207MC.Channel1FastFadeTimeMC,
                        readableValueName: Strings.FADE_TIMES,
                        canClip: true,
                        maskValue: FeatureSet.Channel1FastFadeTimeMCVisibleBits,
                        checkMaskMinus1: false)
                },
                {
                    FeatureSet.Dali207MC.Channel1DimmingCurveMC,
                    new Parameter<byte>(
                        valueName: FeatureSet.Dali207MC.Channel1DimmingCurveMC,
                        readableValueName: Strings.DIMMING_CURVE,
                        canClip: true,
                        maskValue: FeatureSet.Channel1FastFadeTimeMCVisibleBits,
                        checkMaskMinus1: false)
                },
                {
                    FeatureSet.Dali207MC.Channel2FastFadeTimeMC,
                    new Parameter<byte>(
                        valueName: FeatureSet.Dali207MC.Channel2FastFadeTimeMC,
                        readableValueName: Strings.FADE_TIMES,
                        canClip: true,
                        maskValue: FeatureSet.Channel1FastFadeTimeMCVisibleBits,
                        checkMaskMinus1: false)
                },
                {
                    FeatureSet.Dali207MC.Channel2DimmingCurveMC,
                    new Parameter<byte>(
                        valueName: FeatureSet.Dali207MC.Channel2DimmingCurveMC,
                        readableValueName: Strings.DIMMING_CURVE,
                        canClip: true,
                        maskValue: FeatureSet.Channel1FastFadeTimeMCVisibleBits,
                        checkMaskMinus1: false)
                },
                {
                    FeatureSet.Dali207MC.Channel3FastFadeTimeMC,
                    new Parameter<byte>(
                        valueName: FeatureSet.Dali207MC.Channel3FastFadeTimeMC,
                        readableValueName: Strings.FADE_TIMES,
                        canClip: true,
                        maskValue: FeatureSet.Channel1FastFadeTimeMCVisibleBits,
                        checkMaskMinus1: false)
                },
                {
                    FeatureSet.Dali207MC.Channel3DimmingCurveMC,
                    new Parameter<byte>(
                        valueName: FeatureSet.Dali207MC.Channel3DimmingCurveMC,
                        readableValueName: Strings.DIMMING_CURVE,
                        canClip: true,
                        maskValue: FeatureSet.Channel1FastFadeTimeMCVisibleBits,
                        checkMaskMinus1: false)
                },
                {
                    FeatureSet.Dali207MC.Channel4FastFadeTimeMC,
                    new Parameter<byte>(
                        valueName: FeatureSet.Dali207MC.Channel4FastFadeTimeMC,
                        readableValueName: Strings.FADE_TIMES,
                        canClip: true,
                        maskValue: FeatureSet.Channel1FastFadeTimeMCVisibleBits,
                        checkMaskMinus1: false)
                },
                {
                    FeatureSet.Dali207MC.Channel4DimmingCurveMC,
                    new Parameter<byte>(
                        valueName: FeatureSet.Dali207MC.Channel4DimmingCurveMC,
                        readableValueName: Strings.DIMMING_CURVE,
                        canClip: true,
                        maskValue: FeatureSet.Channel1FastFadeTimeMCVisibleBits,
                        checkMaskMinus1: false)
                },
                {
                    FeatureSet.Dali207MC.ChannelOneSettingsMC,
                    new Parameter<byte>(
                        valueName: FeatureSet.Dali207MC.ChannelOneSettingsMC,
                        readableValueName: Strings.Channel_N_Setting,
                        canClip: true,
                        maskValue: FeatureSet.Channel1FastFadeTimeMCVisibleBits,
                        checkMaskMinus1: false)
                },
                {
                    FeatureSet.Dali207MC.ChannelTwoSettingsMC,
                    new Parameter<byte>(
                        valueName: FeatureSet.Dali207MC.ChannelTwoSettingsMC,
                        readableValueName: Strings.Channel_N_Setting,
                        canClip: true,
                        maskValue: FeatureSet.Channel1FastFadeTimeMCVisibleBits,
                        checkMaskMinus1: false)
                },
                {
                    FeatureSet.Dali207MC.ChannelThreeSettingsMC,
                    new Parameter<byte>(
                        valueName: FeatureSet.Dali207MC.ChannelThreeSettingsMC,
                        readableValueName: Strings.Channel_N_Setting,
                        canClip: true,
                        maskValue: FeatureSet.Channel1FastFadeTimeMCVisibleBits,
                        checkMaskMinus1: false)
                },
                {
                    FeatureSet.Dali207MC.ChannelFourSettingsMC,
                    new Parameter<byte>(
                        valueName: FeatureSet.Dali207MC.ChannelFourSettingsMC,
                        readableValueName: Strings.Channel_N_Setting,
                        canClip: true,
                        maskValue: FeatureSet.Channel1FastFadeTimeMCVisibleBits,
                        checkMaskMinus1: false)
                },
            };
        }

        /// <summary>
        /// Sets the limits and default values of the channel parameters.
        /// </summary>
        private void SetChannelRestrictions()
        {
            // Each parameter gets Max, then Min, then a starting Value equal to its Min, so a new
            // model starts every restricted parameter at its lower bound. The byte casts narrow
            // the FeatureSet constants to the parameter type.
            this.FastFadeTime.Max = (byte)FeatureSet.Dali207MC.Channel1FastFadeTimeMCLength;
            this.FastFadeTime.Min = (byte)FeatureSet.Dali207MC.MinimumChannel1FastFadeTimeMC;
            this.FastFadeTime.Value = (byte)FeatureSet.Dali207MC.MinimumChannel1FastFadeTimeMC;
            this.DimmingCurve.Max = (byte)FeatureSet.Dali207MC.Channel1DimmingCurveMCMaxLength;
            this.DimmingCurve.Min = (byte)FeatureSet.Dali207MC.MinimumChannel1DimmingCurveMC;
            this.DimmingCurve.Value = (byte)FeatureSet.Dali207MC.MinimumChannel1DimmingCurveMC;

            // Channel 2 uses its own FeatureSet constants in the same Max, Min, Value order as
            // channel 1.
            this.FastFadeTime2.Max = (byte)FeatureSet.Dali207MC.Channel2FastFadeTimeMCLength;
            this.FastFadeTime2.Min = (byte)FeatureSet.Dali207MC.MinimumChannel2FastFadeTimeMC;
            this.FastFadeTime2.Value = (byte)FeatureSet.Dali207MC.MinimumChannel2FastFadeTimeMC;
            this.DimmingCurve2.Max = (byte)FeatureSet.Dali207MC.Channel2DimmingCurveMCMaxLength;
            this.DimmingCurve2.Min = (byte)FeatureSet.Dali207MC.MinimumChannel2DimmingCurveMC;
            this.DimmingCurve2.Value = (byte)FeatureSet.Dali207MC.MinimumChannel2DimmingCurveMC;

            // The channel settings are restricted in the same way, using the SettingsMC maximum
            // and minimum constants.
            this.Channel1.Max = (byte)FeatureSet.Dali207MC.ChannelOneSettingsMCMaxLength;
            this.Channel1.Min = (byte)FeatureSet.Dali207MC.MinimumChannelOneSettingsMC;
            this.Channel1.Value = (byte)FeatureSet.Dali207MC.MinimumChannelOneSettingsMC;

            this.Channel2.Max = (byte)FeatureSet.Dali207MC.ChannelTwoSettingsMCMaxLength;
            this.Channel2.Min = (byte)FeatureSet.Dali207MC.MinimumChannelTwoSettingsMC;
            this.Channel2.Value = (byte)FeatureSet.Dali207MC.MinimumChannelTwoSettingsMC;

            // Channel 3 fade time and dimming curve follow the same pattern with the channel 3
            // constants.
            this.FastFadeTime3.Max = (byte)FeatureSet.Dali207MC.Channel3FastFadeTimeMCLength;
            this.FastFadeTime3.Min = (byte)FeatureSet.Dali207MC.MinimumChannel3FastFadeTimeMC;
            this.FastFadeTime3.Value = (byte)FeatureSet.Dali207MC.MinimumChannel3FastFadeTimeMC;
            this.DimmingCurve3.Max = (byte)FeatureSet.Dali207MC.Channel3DimmingCurveMCMaxLength;
            this.DimmingCurve3.Min = (byte)FeatureSet.Dali207MC.MinimumChannel3DimmingCurveMC;
            this.DimmingCurve3.Value = (byte)FeatureSet.Dali207MC.MinimumChannel3DimmingCurveMC;

            this.Channel3.Max = (byte)FeatureSet.Dali207MC.ChannelThreeSettingsMCMaxLength;
            this.Channel3.Min = (byte)FeatureSet.Dali207MC.MinimumChannelThreeSettingsMC;
            this.Channel3.Value = (byte)FeatureSet.Dali207MC.MinimumChannelThreeSettingsMC;

            // Channels 1 to 3 are restricted for every feature version, but the channel 4 block
            // below runs only when FeatureVersion equals FeatureConfig.lp(1). For any other
            // version the method returns here. The channel 4 fade time, dimming curve and setting
            // then stay in the dictionary with whatever state InitializeParameterDictionary gave
            // them.
            if (this.FeatureVersion != FeatureConfig.lp(1))
            {
                return;
            }

            // Reached only after the version check has passed; the channel 4 fade time and dimming
            // curve get their own limits and start at their minimum.
            this.FastFadeTime4.Max = (byte)FeatureSet.Dali207MC.Channel4FastFadeTimeMCLength;
            this.FastFadeTime4.Min = (byte)FeatureSet.Dali207MC.MinimumChannel4FastFadeTimeMC;
            this.FastFadeTime4.Value = (byte)FeatureSet.Dali207MC.MinimumChannel4FastFadeTimeMC;
            this.DimmingCurve4.Max = (byte)FeatureSet.Dali207MC.Channel4DimmingCurveMCMaxLength;
            this.DimmingCurve4.Min = (byte)FeatureSet.Dali207MC.MinimumChannel4DimmingCurveMC;
            this.DimmingCurve4.Value = (byte)FeatureSet.Dali207MC.MinimumChannel4DimmingCurveMC;

            // The channel 4 setting is the last parameter restricted, so every parameter set by
            // this method has a Min, Max and starting Value once it returns.
            this.Channel4.Max = (byte)FeatureSet.Dali207MC.ChannelFourSettingsMCMaxLength;
            this.Channel4.Min = (byte)FeatureSet.Dali207MC.MinimumChannelFourSettingsMC;
            this.Channel4.Value = (byte)FeatureSet.Dali207MC.MinimumChannelFourSettingsMC;
        }
    }
}
