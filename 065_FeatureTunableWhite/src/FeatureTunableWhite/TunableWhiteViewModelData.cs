using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using static Utility.FeatureSet;
using static FeatureTunableWhite.TunableWhiteDefaults;
using FeatureGenerics.Validator;

namespace FeatureTunableWhite
{
    /// <summary>
    /// This class holds all information relevant for displaying and operating the UI.
    /// </summary>
    public class TunableWhiteViewModelData : FeatureViewModel
    {
        private const int TC_PHYSICAL_COOLEST_MAX = 10000;
        private const int TC_PHYSICAL_COOLEST_MIN = 1000;
        private const int TC_PHYSICAL_WARMEST_MAX = 10000;
        private const int TC_PHYSICAL_WARMEST_MIN = 1000;

        /// <summary>
        /// This constructor initializes the view model.
        /// </summary>
        /// <param name="featureId"></param>
        /// <param name="readableName"></param>
        /// <param name="featureVersion"></param>
        /// <param name="featureIdExtension"></param>
        internal TunableWhiteViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = CodeMap.qu(0) != 0;
            XYMultiplyFactor = CodeMap.qu(9);

            // The dictionary must exist before InitializeDefaults, which indexes Parameters by
            // key.
            InitializeParameterDictionary();
            InitializeDefaults();
            #region Delegate logic
            ValidateModelDelegate = TunableWhiteValidator2.ValidateViewModel;
            CorrectModelDelegate = TunableWhiteValidator2.ValidateTunableWhiteModel;

            #endregion
        }
        #region Copy
        /// <summary>
        /// Copies are built without InitializeDefaults. The delegates, XYMultiplyFactor and AOC
        /// limits are set before base.Copy so that the copied values are read against them.
        /// </summary>
        private TunableWhiteViewModelData(TunableWhiteViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = TunableWhiteValidator2.ValidateViewModel;
            CorrectModelDelegate = TunableWhiteValidator2.ValidateTunableWhiteModel;
            XYMultiplyFactor = model.XYMultiplyFactor;
            // base.Copy needs a fresh dictionary of this feature's parameters to copy into.
            InitializeParameterDictionary();
            CctLightOutputControlOptions = model.CctLightOutputControlOptions;
            CctMinimumAoc = model.CctMinimumAoc;
            CctMaximumAoc = model.CctMaximumAoc;
            base.Copy(model);
            // This runs after base.Copy because the AOC ranges depend on the copied ratings and on
            // LightOutputOverTc.
            FixControllableAoc();
        }

        /// <summary>
        /// Clone the data.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new TunableWhiteViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            TunableWhiteViewModelData viewModel = model as TunableWhiteViewModelData;

            // This also catches a null argument, so both null and a different view model type
            // throw ArgumentException.
            if (viewModel == null)
            {
                throw new ArgumentException("View model should be of type TunableWhiteViewModel");
            }

            base.Copy(model);

            // Listeners are notified only after all values have been copied.
            InvokeViewModelChanged(CodeMap.qu(0) != 0);
        }
        #endregion

        #region Validation and Correction
        /// <summary>
        /// This method validates if a model is compatible with this one.
        /// First, it will check if they have the same parameters and then it will check if they are equal or not.
        /// </summary>
        /// <param name="other">Second model to validate.</param>
        /// <param name="compareEnable">Flag which determines if the enable parameter will be compared or not.</param>
        /// <param name="compareConfiguration">Flag which determines if configuration parameters will be compared or not.</param>
        /// <returns>True if they are equal or false if not.</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {

            var ipsFeature = other as TunableWhiteViewModelData;
            // This returns false for null or any other view model type, and never throws.
            return (ipsFeature != null) && base.EqualsWithParams(ipsFeature, compareEnable, compareConfiguration);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Tunable White parameter for setting flag on where the light output will be reduced
        /// </summary>
        public byte CctLightOutputControlOptions { get; set; }
        /// <summary>
        /// Tunable White configuration method parameter
        /// </summary>
        public Parameter<byte> ConfigurationMethod => (Parameter<byte>)Parameters[TunableWhite.ConfigurationMethod];
        /// <summary>
        /// Tunable White optical coordinates of cool LEDs.
        /// </summary>
        public Parameter<ushort> CoolX => (Parameter<ushort>)Parameters[TunableWhite.CoolX];
        /// <summary>
        /// Tunable White optical coordinates of cool LEDs.
        /// </summary>
        public Parameter<ushort> CoolY => (Parameter<ushort>)Parameters[TunableWhite.CoolY];
        /// <summary>
        /// Tunable White coolest possible color temperature.
        /// </summary>
        public Parameter<int> TcPhysicalCoolest => (Parameter<int>)Parameters[TunableWhite.TcPhysicalCoolest];
        /// <summary>
        /// Tunable White cool LEDs rated light output.
        /// </summary>
        public Parameter<int> CoolRatedLm => (Parameter<int>)Parameters[TunableWhite.CoolRatedLm];
        /// <summary>
        /// Tunable White cool LEDs rated current.
        /// </summary>
        public Parameter<int> CoolRatedCurrent => (Parameter<int>)Parameters[TunableWhite.CoolRatedCurrent];
        /// <summary>
        /// Tunable White optical coordinates of warm LEDs.
        /// </summary>
        public Parameter<ushort> WarmX => (Parameter<ushort>)Parameters[TunableWhite.WarmX];
        /// <summary>
        /// Tunable White optical coordinates of warm LEDs.
        /// </summary>
        public Parameter<ushort> WarmY => (Parameter<ushort>)Parameters[TunableWhite.WarmY];
        /// <summary>
        /// Tunable White warmest possible color temperature.
        /// </summary>
        public Parameter<int> TcPhysicalWarmest => (Parameter<int>)Parameters[TunableWhite.TcPhysicalWarmest];
        /// <summary>
        /// Tunable White warm LEDs rated light output.
        /// </summary>
        public Parameter<int> WarmRatedLm => (Parameter<int>)Parameters[TunableWhite.WarmRatedLm];
        /// <summary>
        /// Tunable White warm LEDs rated current.
        /// </summary>
        public Parameter<int> WarmRatedCurrent => (Parameter<int>)Parameters[TunableWhite.WarmRatedCurrent];
        /// <summary>
        /// Tunable White light output over color temperature option.
        /// </summary>
        public Parameter<byte> LightOutputOverTc => (Parameter<byte>)Parameters[TunableWhite.LightOutputOverTc];
        /// <summary>
        /// Tunable White color temperature the feature will start from at startup.
        /// </summary>
        public Parameter<ushort> PowerOnTc => (Parameter<ushort>)Parameters[TunableWhite.PowerOnTc];
        /// <summary>
        /// Tunable White current at which the cool LED engine will be operated.
        /// </summary>
        public Parameter<ushort> CoolAOC => (Parameter<ushort>)Parameters[TunableWhite.CoolAOC];
        /// <summary>
        /// Tunable White current at which the warm LED engine will be operated.
        /// </summary>
        public Parameter<ushort> WarmAOC => (Parameter<ushort>)Parameters[TunableWhite.WarmAOC];
        /// <summary>
        /// Tunable White correlated color temperatures and their respective duty-cycles
        /// </summary>
        public ContainerParameter<DutyCyclesParameter> DutyCycles => (ContainerParameter<DutyCyclesParameter>)Parameters[TunableWhite.DutyCycles];
        /// <summary>
        /// Tunable White coolest possible control color temperature.
        /// </summary>
        public Parameter<ushort> TcCoolest => (Parameter<ushort>)Parameters[TunableWhite.TcCoolest];
        /// <summary>
        /// Tunable White warmest possible control color temperature.
        /// </summary>
        public Parameter<ushort> TcWarmest => (Parameter<ushort>)Parameters[TunableWhite.TcWarmest];
        /// <summary>
        /// Tunable White the fixed color temparature which the feature will revert to
        /// after any system failures have been cleared.
        /// </summary>
        public Parameter<ushort> SystemFailureTc => (Parameter<ushort>)Parameters[TunableWhite.SystemFailureTc];
        /// <summary>
        /// Tunable White cool LEDs flux at AOC display parameter.
        /// </summary>
        public Parameter<ushort> CoolLedLm => (Parameter<ushort>)Parameters[TunableWhite.CoolLedLm];
        /// <summary>
        /// Tunable White warm LEDs flux at AOC display parameter.
        /// </summary>
        public Parameter<ushort> WarmLedLm => (Parameter<ushort>)Parameters[TunableWhite.WarmLedLm];
        /// <summary>
        /// TW differential between projection-aim and display-aim
        /// </summary>
        public Parameter<short> TcOffset => (Parameter<short>)Parameters[TunableWhite.TcOffset];
        /// <summary>
        /// Configuration method list.
        /// </summary>
        public Dictionary<int, string> ConfigurationMethodList => TunableWhiteDefaults.ConfigurationMethodList;
        /// <summary>
        /// Tunable White flex tune properties; selects the physical color temperature limits.
        /// </summary>
        public Parameter<int> FlexTuneProperties => (Parameter<int>)Parameters[TunableWhite.FlexTuneProperties];
        /// <summary>
        /// Multiplier for ANSI (0-1.0) coordinates to fixel (integer)
        /// </summary>
        public int XYMultiplyFactor { get; set; }
        /// <summary>
        /// Minimum AOC used for the controllable AOC ranges.
        /// </summary>
        public ushort CctMinimumAoc { get; set; }
        /// <summary>
        /// Maximum AOC used for the controllable AOC ranges.
        /// </summary>
        public ushort CctMaximumAoc { get; set; }
        /// <summary>
        /// Light output over color temperature option list.
        /// </summary>
        public Dictionary<int, string> LightOutputOverTcList { get; set; } = new Dictionary<int, string>();
        #endregion

        #region Events

        /// <summary>
        ///     Subscribe all view model events.
        /// </summary>
        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
            // ViewModelReplaced triggers a full re-derivation of dependent values, while
            // PropertyChanged handles single edits.
            ViewModelReplaced += EnableDelegate;
            PropertyChanged += FireEventsManager;
        }
        /// <summary>
        ///     Unsubscribe all view model events.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
            // This must mirror SubscribeEvents exactly. Otherwise repeated subscribe calls would
            // run each handler more than once.
            ViewModelReplaced -= EnableDelegate;
            PropertyChanged -= FireEventsManager;
        }

        #endregion

        #region Initialization
        /// <summary>
        /// this method creates the parameter dictionary for the model
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { TunableWhite.ConfigurationMethod, new Parameter<byte>(TunableWhite.ConfigurationMethod, Strings.LocalizedText03, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.CoolX, new Parameter<ushort>(TunableWhite.CoolX, Strings.LocalizedText07, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.CoolY, new Parameter<ushort>(TunableWhite.CoolY, Strings.LocalizedText08, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.TcPhysicalCoolest, new Parameter<int>(TunableWhite.TcPhysicalCoolest, Strings.LocalizedText21, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.CoolRatedLm, new Parameter<int>(TunableWhite.CoolRatedLm, Strings.LocalizedText06, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.CoolRatedCurrent, new Parameter<int>(TunableWhite.CoolRatedCurrent, Strings.LocalizedText05, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.WarmX, new Parameter<ushort>(TunableWhite.WarmX, Strings.LocalizedText31, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.WarmY, new Parameter<ushort>(TunableWhite.WarmY, Strings.LocalizedText32, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.TcPhysicalWarmest, new Parameter<int>(TunableWhite.TcPhysicalWarmest, Strings.LocalizedText22, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.WarmRatedLm, new Parameter<int>(TunableWhite.WarmRatedLm, Strings.LocalizedText29, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.WarmRatedCurrent, new Parameter<int>(TunableWhite.WarmRatedCurrent, Strings.LocalizedText28, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.LightOutputOverTc, new Parameter<byte>(TunableWhite.LightOutputOverTc, Strings.LocalizedText14, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.CoolAOC, new Parameter<ushort>(TunableWhite.CoolAOC, Strings.LocalizedText04, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.WarmAOC, new Parameter<ushort>(TunableWhite.WarmAOC, Strings.LocalizedText27, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.DutyCycles, new ContainerParameter<DutyCyclesParameter>(TunableWhite.DutyCycles, Strings.LocalizedText10)},
                { TunableWhite.CoolLedLm, new Parameter<ushort>(TunableWhite.CoolLedLm, Strings.LocalizedText19, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.WarmLedLm, new Parameter<ushort>(TunableWhite.WarmLedLm, Strings.LocalizedText25, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.PowerOnTc, new Parameter<ushort>(TunableWhite.PowerOnTc, Strings.LocalizedText17, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.TcCoolest, new Parameter<ushort>(TunableWhite.TcCoolest, Strings.LocalizedText19, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.TcWarmest, new Parameter<ushort>(TunableWhite.TcWarmest, Strings.LocalizedText25, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.SystemFailureTc, new Parameter<ushort>(TunableWhite.SystemFailureTc, Strings.LocalizedText18, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.TcOffset, new Parameter<short>(TunableWhite.TcOffset, Strings.LocalizedText20, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },
                { TunableWhite.FlexTuneProperties, new Parameter<int>(TunableWhite.FlexTuneProperties, Strings.LocalizedText12, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), CodeMap.qu(0) != 0) },

            };
        }

        public void InitializeDefaults()
        {
            ((Parameter<byte>)Parameters[TunableWhite.ConfigurationMethod]).Max = (byte)CodeMap.qu(4);
            ((Parameter<byte>)Parameters[TunableWhite.ConfigurationMethod]).Min = (byte)CodeMap.qu(0);
            ((Parameter<byte>)Parameters[TunableWhite.ConfigurationMethod]).Value = (byte)CodeMap.qu(0);
            CctLightOutputControlOptions = (byte)CodeMap.qu(11);
            ((Parameter<ushort>)Parameters[TunableWhite.CoolX]).Max = (ushort)CodeMap.qu(139);
            ((Parameter<ushort>)Parameters[TunableWhite.CoolX]).Min = (ushort)CodeMap.qu(140);
            ((Parameter<ushort>)Parameters[TunableWhite.CoolX]).Value = (ushort)CodeMap.qu(140);
            ((Parameter<ushort>)Parameters[TunableWhite.CoolY]).Max = (ushort)CodeMap.qu(141);
            ((Parameter<ushort>)Parameters[TunableWhite.CoolY]).Min = (ushort)CodeMap.qu(140);
            ((Parameter<ushort>)Parameters[TunableWhite.CoolY]).Value = (ushort)CodeMap.qu(140);
            ((Parameter<int>)Parameters[TunableWhite.TcPhysicalCoolest]).Max = CodeMap.qu(142);
            ((Parameter<int>)Parameters[TunableWhite.TcPhysicalCoolest]).Min = CodeMap.qu(0);
            ((Parameter<int>)Parameters[TunableWhite.TcPhysicalCoolest]).Value = CodeMap.qu(143);
            ((Parameter<int>)Parameters[TunableWhite.CoolRatedLm]).Max = CodeMap.qu(5);
            ((Parameter<int>)Parameters[TunableWhite.CoolRatedLm]).Min = CodeMap.qu(0);
            ((Parameter<int>)Parameters[TunableWhite.CoolRatedLm]).Value = CodeMap.qu(0);
            ((Parameter<int>)Parameters[TunableWhite.CoolRatedCurrent]).Max = CodeMap.qu(9);
            ((Parameter<int>)Parameters[TunableWhite.CoolRatedCurrent]).Min = CodeMap.qu(0);
            ((Parameter<int>)Parameters[TunableWhite.CoolRatedCurrent]).Value = CodeMap.qu(0);
            ((Parameter<ushort>)Parameters[TunableWhite.WarmX]).Max = (ushort)CodeMap.qu(139);
            ((Parameter<ushort>)Parameters[TunableWhite.WarmX]).Min = (ushort)CodeMap.qu(140);
            ((Parameter<ushort>)Parameters[TunableWhite.WarmX]).Value = (ushort)CodeMap.qu(140);
            ((Parameter<ushort>)Parameters[TunableWhite.WarmY]).Max = (ushort)CodeMap.qu(141);
            ((Parameter<ushort>)Parameters[TunableWhite.WarmY]).Min = (ushort)CodeMap.qu(140);
            ((Parameter<ushort>)Parameters[TunableWhite.WarmY]).Value = (ushort)CodeMap.qu(140);
            ((Parameter<int>)Parameters[TunableWhite.TcPhysicalWarmest]).Max = CodeMap.qu(142);
            ((Parameter<int>)Parameters[TunableWhite.TcPhysicalWarmest]).Min = CodeMap.qu(0);
            ((Parameter<int>)Parameters[TunableWhite.TcPhysicalWarmest]).Value = CodeMap.qu(6);
            ((Parameter<int>)Parameters[TunableWhite.WarmRatedLm]).Max = CodeMap.qu(5);
            ((Parameter<int>)Parameters[TunableWhite.WarmRatedLm]).Min = CodeMap.qu(0);
            ((Parameter<int>)Parameters[TunableWhite.WarmRatedLm]).Value = CodeMap.qu(0);
            ((Parameter<int>)Parameters[TunableWhite.WarmRatedCurrent]).Max = CodeMap.qu(9);
            ((Parameter<int>)Parameters[TunableWhite.WarmRatedCurrent]).Min = CodeMap.qu(0);
            ((Parameter<int>)Parameters[TunableWhite.WarmRatedCurrent]).Value = CodeMap.qu(0);
            ((Parameter<byte>)Parameters[TunableWhite.LightOutputOverTc]).Max = (byte)CodeMap.qu(4);
            ((Parameter<byte>)Parameters[TunableWhite.LightOutputOverTc]).Min = (byte)CodeMap.qu(0);
            ((Parameter<byte>)Parameters[TunableWhite.LightOutputOverTc]).Value = (byte)CodeMap.qu(0);
            ((Parameter<ushort>)Parameters[TunableWhite.CoolAOC]).Max = (ushort)CodeMap.qu(143);
            ((Parameter<ushort>)Parameters[TunableWhite.CoolAOC]).Min = (ushort)CodeMap.qu(144);
            ((Parameter<ushort>)Parameters[TunableWhite.CoolAOC]).Value = (ushort)CodeMap.qu(144);
            ((Parameter<ushort>)Parameters[TunableWhite.WarmAOC]).Max = (ushort)CodeMap.qu(143);
            ((Parameter<ushort>)Parameters[TunableWhite.WarmAOC]).Min = (ushort)CodeMap.qu(144);
            ((Parameter<ushort>)Parameters[TunableWhite.WarmAOC]).Value = (ushort)CodeMap.qu(144);
            ((Parameter<ushort>)Parameters[TunableWhite.CoolLedLm]).Max = (ushort)CodeMap.qu(9);
            ((Parameter<ushort>)Parameters[TunableWhite.CoolLedLm]).Min = (ushort)CodeMap.qu(0);
            ((Parameter<ushort>)Parameters[TunableWhite.CoolLedLm]).Value = (ushort)CodeMap.qu(0);
            ((Parameter<ushort>)Parameters[TunableWhite.WarmLedLm]).Max = (ushort)CodeMap.qu(9);
            ((Parameter<ushort>)Parameters[TunableWhite.WarmLedLm]).Min = (ushort)CodeMap.qu(0);
            ((Parameter<ushort>)Parameters[TunableWhite.WarmLedLm]).Value = (ushort)CodeMap.qu(0);
            ((Parameter<int>)Parameters[TunableWhite.FlexTuneProperties]).Max = CodeMap.qu(4);
            ((Parameter<int>)Parameters[TunableWhite.FlexTuneProperties]).Min = CodeMap.qu(0);
            ((Parameter<int>)Parameters[TunableWhite.FlexTuneProperties]).Value = CodeMap.qu(0);
            // This loop decides how many DutyCycles entries exist. UpdateDutyCycles indexes them
            // with the same start, bound and step.
            for (int i = CodeMap.qu(0); i < CodeMap.qu(29); i += CodeMap.qu(4))
            {
                // Each entry takes the FlexTuneProperties value in force at this point. Later
                // changes to FlexTuneProperties are not pushed into existing entries here.
                DutyCycles.Parameters.Add(new DutyCyclesParameter(DutyCyclesParameter.DefaultDutyCycle, DutyCyclesParameter.DefaultMirek, ((Parameter<int>)Parameters[TunableWhite.FlexTuneProperties]).Value));
            }
            ((Parameter<ushort>)Parameters[TunableWhite.PowerOnTc]).Max = (ushort)CodeMap.qu(9);
            ((Parameter<ushort>)Parameters[TunableWhite.PowerOnTc]).Min = (ushort)CodeMap.qu(6);
            ((Parameter<ushort>)Parameters[TunableWhite.PowerOnTc]).Value = (ushort)CodeMap.qu(143);
            ((Parameter<ushort>)Parameters[TunableWhite.TcCoolest]).Max = (ushort)CodeMap.qu(9);
            ((Parameter<ushort>)Parameters[TunableWhite.TcCoolest]).Min = (ushort)CodeMap.qu(6);
            ((Parameter<ushort>)Parameters[TunableWhite.TcCoolest]).Value = (ushort)CodeMap.qu(143);
            ((Parameter<ushort>)Parameters[TunableWhite.TcWarmest]).Max = (ushort)CodeMap.qu(9);
            ((Parameter<ushort>)Parameters[TunableWhite.TcWarmest]).Min = (ushort)CodeMap.qu(6);
            ((Parameter<ushort>)Parameters[TunableWhite.TcWarmest]).Value = (ushort)CodeMap.qu(143);
            ((Parameter<ushort>)Parameters[TunableWhite.SystemFailureTc]).Max = (ushort)CodeMap.qu(9);
            ((Parameter<ushort>)Parameters[TunableWhite.SystemFailureTc]).Min = (ushort)CodeMap.qu(6);
            ((Parameter<ushort>)Parameters[TunableWhite.SystemFailureTc]).Value = (ushort)CodeMap.qu(143);
            ((Parameter<short>)Parameters[TunableWhite.TcOffset]).Max = (short)CodeMap.qu(109);
            ((Parameter<short>)Parameters[TunableWhite.TcOffset]).Min = (short)CodeMap.qu(145);
            ((Parameter<short>)Parameters[TunableWhite.TcOffset]).Value = (short)CodeMap.qu(0);
        }
        #endregion

        #region Others
        void EnableDelegate(object sender, EventArgs e)
        {
            // Events are suspended so that the fixes below don't re-enter FireEventsManager
            // through PropertyChanged and cascade into each other. ResumeEvents must be reached,
            // so any early return or exception added here would leave events off.
            SuspendEvents();
            // The order matters. The physical Tc ranges are set first, then AOC and LedLm are
            // derived, then the AOC ranges are set. The control Tc Min and Max are set before
            // values are clamped into them, and the duty cycles are rebuilt last because they read
            // all of the above.
            UpdateConfigurationMethod();
            FixAOCandLedLm();
            FixControllableAoc();
            UpdateControlTcMinRanges();
            UpdateControlTcMaxRanges();
            UpdateTcCoolestAndWarmedest();
            UpdateDutyCycles();
            ResumeEvents();
        }
        
        /// <summary>
        /// this function controls firing the other functions when changes occur in the model data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FireEventsManager(object sender, PropertyChangedEventArgs e)
        {
            // When events are off, no derived value is updated. Callers that suspend events must
            // refresh dependents themselves, as EnableDelegate does.
            bool fireEvents = FireEvents;
            
            if (fireEvents)
            {
                if (ConfigurationMethod.Value == 0)
                {
                    FireEventsForCoordinateMethod(e);
                }
                else if (ConfigurationMethod.Value == CodeMap.qu(4))
                {
                    FireEventsForTcMethod(e);
                }

                if (LightOutputOverTc.Value == 0)
                {
                    FireEventsForMatchedOutput(e);
                }
                else if (LightOutputOverTc.Value == CodeMap.qu(4))
                {
                    FireEventsForIndependentOutput(e);
                }

                // The physical coolest bounds the Max of the control temperatures and the physical
                // warmest bounds their Min. Existing values are then clamped into the new limits.
                if (e.PropertyName == TunableWhite.TcPhysicalCoolest)
                {
                    UpdateControlTcMaxRanges();
                    UpdateTcCoolestAndWarmedest();
                }
                else if (e.PropertyName == TunableWhite.TcPhysicalWarmest)
                {
                    UpdateControlTcMinRanges();
                    UpdateTcCoolestAndWarmedest();
                }

                // This runs for every change regardless of configuration method or output mode.
                FireEventsForAll(e);
            }
        }

        /// <summary>
        /// updates the duty cycle table when a coordinate or rating changes
        /// </summary>
        /// <param name="e"></param>
        private void FireEventsForAll(PropertyChangedEventArgs e)
        {
            // A change to any coordinate or rating changes the duty-cycle table.
            if (new List<string> { TunableWhite.CoolX, TunableWhite.CoolY, TunableWhite.WarmX, TunableWhite.WarmY, TunableWhite.CoolRatedLm, TunableWhite.CoolRatedCurrent, TunableWhite.WarmRatedLm, TunableWhite.WarmRatedCurrent }.Contains(e.PropertyName))
            {
                UpdateDutyCycles();
            }
        }

        /// <summary>
        /// things to fire when the physical color temperatures are derived from the coordinates
        /// </summary>
        /// <param name="e"></param>
        private void FireEventsForCoordinateMethod(PropertyChangedEventArgs e)
        {
            if (e.PropertyName == TunableWhite.ConfigurationMethod)
            {
                UpdateConfigurationMethod();
                // After switching method, the coordinates are regenerated from the current
                // physical temperatures. UpdateCoordinatesFromTc suspends events, so those writes
                // don't feed back into this handler.
                UpdateCoordinatesFromTc();
                return;
            }

            if (e.PropertyName == TunableWhite.CoolX || e.PropertyName == TunableWhite.CoolY)
            {
                // The result is rounded and cast to ushort, then stored into an int parameter. The
                // Y divisor comes from CodeMap rather than XYMultiplyFactor.
                TcPhysicalCoolest.Value = (ushort)Math.Round(TunableWhiteUtility.ColorTemperatureApproximation(CoolX.Value / (double)XYMultiplyFactor, CoolY.Value / CodeMap.yb(71)));
                return;
            }

            if (e.PropertyName == TunableWhite.WarmX || e.PropertyName == TunableWhite.WarmY)
            {
                TcPhysicalWarmest.Value = (ushort)Math.Round(TunableWhiteUtility.ColorTemperatureApproximation(WarmX.Value / (double)XYMultiplyFactor, WarmY.Value / CodeMap.yb(71)));
            }
        }

        /// <summary>
        /// things to fire when the coordinates are derived from the physical color temperatures
        /// </summary>
        /// <param name="e"></param>
        private void FireEventsForTcMethod(PropertyChangedEventArgs e)
        {
            if (e.PropertyName == TunableWhite.ConfigurationMethod)
            {
                UpdateConfigurationMethod();
                return;
            }

            // The coordinates are recomputed only from a valid temperature, so an out-of-range
            // entry leaves the existing coordinates unchanged.
            if (e.PropertyName == TunableWhite.TcPhysicalCoolest && TcPhysicalCoolest.IsValid)
            {
                CoolX.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalCoolest.Value) * XYMultiplyFactor);
                CoolY.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalCoolest.Value) * XYMultiplyFactor);
            }
            else if (e.PropertyName == TunableWhite.TcPhysicalWarmest && TcPhysicalWarmest.IsValid)
            {
                WarmX.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalWarmest.Value) * XYMultiplyFactor);
                WarmY.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalWarmest.Value) * XYMultiplyFactor);
            }
        }

        /// <summary>
        /// things to fire when the warm light output follows the cool light output
        /// </summary>
        /// <param name="e"></param>
        private void FireEventsForMatchedOutput(PropertyChangedEventArgs e)
        {
            if (new List<string> { TunableWhite.CoolAOC, TunableWhite.CoolRatedLm, TunableWhite.CoolRatedCurrent, TunableWhite.WarmLedLm, TunableWhite.WarmRatedLm, TunableWhite.WarmRatedCurrent }.Contains(e.PropertyName))
            {
                FixAOCandLedLm();
            }

            // Ratings change the efficacy ratio that FixControllableAoc uses, so the AOC limits
            // are recomputed.
            if (new List<string> { TunableWhite.LightOutputOverTc, TunableWhite.CoolRatedLm, TunableWhite.CoolRatedCurrent, TunableWhite.WarmRatedLm, TunableWhite.WarmRatedCurrent }.Contains(e.PropertyName))
            {
                FixControllableAoc();
            }
        }

        /// <summary>
        /// things to fire when each LED engine's light output follows its own AOC
        /// </summary>
        /// <param name="e"></param>
        private void FireEventsForIndependentOutput(PropertyChangedEventArgs e)
        {
            // In this mode each engine's flux follows its own AOC, so a change to either AOC
            // triggers recomputation.
            if (new List<string> { TunableWhite.CoolAOC, TunableWhite.CoolRatedLm, TunableWhite.CoolRatedCurrent, TunableWhite.WarmAOC, TunableWhite.WarmRatedLm, TunableWhite.WarmRatedCurrent }.Contains(e.PropertyName))
            {
                FixAOCandLedLm();
            }

            if (e.PropertyName == TunableWhite.LightOutputOverTc)
            {
                FixControllableAoc();
            }
        }

        /// <summary>
        /// sets the minimum of the controllable color temperatures to the physical warmest
        /// </summary>
        private void UpdateControlTcMinRanges()
        {
            // The int temperature is cast to ushort for the ushort control parameters.
            PowerOnTc.Min = (ushort)TcPhysicalWarmest.Value;
            TcCoolest.Min = (ushort)TcPhysicalWarmest.Value;
            TcWarmest.Min = (ushort)TcPhysicalWarmest.Value;
            SystemFailureTc.Min = (ushort)TcPhysicalWarmest.Value;
        }

        /// <summary>
        /// sets the maximum of the controllable color temperatures to the physical coolest
        /// </summary>
        private void UpdateControlTcMaxRanges()
        {
            PowerOnTc.Max = (ushort)TcPhysicalCoolest.Value;
            TcCoolest.Max = (ushort)TcPhysicalCoolest.Value;
            TcWarmest.Max = (ushort)TcPhysicalCoolest.Value;
            SystemFailureTc.Max = (ushort)TcPhysicalCoolest.Value;
        }

        /// <summary>
        /// keeps PowerOnTc and SystemFailureTc between TcWarmest and TcCoolest
        /// </summary>
        private void UpdateTcCoolestAndWarmedest()
        {
            // The values are clamped up to TcWarmest first and down to TcCoolest second. If
            // TcWarmest is above TcCoolest, both values end at TcCoolest.
            if (PowerOnTc.Value < TcWarmest.Value)
                PowerOnTc.Value = TcWarmest.Value;

            if (SystemFailureTc.Value < TcWarmest.Value)
                SystemFailureTc.Value = TcWarmest.Value;

            if (PowerOnTc.Value > TcCoolest.Value)
                PowerOnTc.Value = TcCoolest.Value;

            if (SystemFailureTc.Value > TcCoolest.Value)
                SystemFailureTc.Value = TcCoolest.Value;
        }

        /// <summary>
        /// Calculates the coordinates of the cool and warm LEDs from the physical color temperatures.
        /// </summary>
        private void UpdateCoordinatesFromTc()
        {
            // Suspension stops these coordinate writes from re-deriving the physical temperatures
            // from rounded coordinates.
            SuspendEvents();
            CoolX.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalCoolest.Value) * XYMultiplyFactor);
            CoolY.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalCoolest.Value) * XYMultiplyFactor);
            WarmX.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalWarmest.Value) * XYMultiplyFactor);
            WarmY.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalWarmest.Value) * XYMultiplyFactor);
            ResumeEvents();
        }

        /// <summary>
        /// Updates TcPhysicalCoolest and TcPhysicalWarmest parameter's MIN/MAX when ConfigurationMethod changes.
        /// </summary>
        private void UpdateConfigurationMethod()
        {
            // The values of the other branches are not cleared, so Min and Max stay as last set
            // for unknown method values.
            if (ConfigurationMethod.Value == 0)
            {
                TcPhysicalCoolest.Min = CodeMap.qu(0);
                TcPhysicalCoolest.Max = CodeMap.qu(142);
                TcPhysicalWarmest.Min = CodeMap.qu(0);
                TcPhysicalWarmest.Max = CodeMap.qu(142);
            }
            else if (ConfigurationMethod.Value == CodeMap.qu(4))
            {
                // FlexTuneProperties selects which pair of physical temperature limits applies
                // under this method.
                if (FlexTuneProperties.Value == CodeMap.qu(4))
                {
                    TcPhysicalCoolest.Min = CodeMap.qu(105);
                    TcPhysicalWarmest.Min = CodeMap.qu(105);
                    TcPhysicalCoolest.Max = CodeMap.qu(106);
                    TcPhysicalWarmest.Max = CodeMap.qu(106);
                }
                else
                {
                    TcPhysicalCoolest.Min = CodeMap.qu(107);
                    TcPhysicalWarmest.Min = CodeMap.qu(107);
                    TcPhysicalCoolest.Max = CodeMap.qu(108);
                    TcPhysicalWarmest.Max = CodeMap.qu(108);
                }
            }
        }

        /// <summary>
        /// fixes aoc and ledlm when the aoc or ledlm parameters change
        /// </summary>
        private void FixAOCandLedLm()
        {
            if (LightOutputOverTc.Value == 0)
            {
                CoolLedLm.Value = (ushort)Math.Round(TunableWhiteUtility.CoolLedLm(CoolAOC.Value, (ushort)CoolRatedLm.Value, (ushort)CoolRatedCurrent.Value));
                // With matched output, the warm flux is forced to equal the cool flux, and the
                // warm AOC then follows from it.
                WarmLedLm.Value = CoolLedLm.Value;

                // This guards the division above. A zero-width cool range would divide by zero, so
                // the warm AOC is derived from WarmLedLm instead.
                if (CoolAOC.Max - CoolAOC.Min > CodeMap.qu(0))
                {
                    // This maps CoolAOC linearly from the cool range onto the warm range. For
                    // example, with cool 100..500, warm 200..600 and CoolAOC 300: 400/400 * 200 +
                    // 200 = 400. The cast truncates rather than rounds.
                    WarmAOC.Value = (ushort)((double)(WarmAOC.Max - WarmAOC.Min) / (double)(CoolAOC.Max - CoolAOC.Min) * (CoolAOC.Value - CoolAOC.Min) + WarmAOC.Min);
                }
                else
                {
                    WarmAOC.Value = (ushort)Math.Round(TunableWhiteUtility.WarmLedAoc(WarmLedLm.Value, (ushort)WarmRatedLm.Value, (ushort)WarmRatedCurrent.Value));
                }
            }
            else if (LightOutputOverTc.Value == CodeMap.qu(4))
            {
                CoolLedLm.Value = (ushort)Math.Round(TunableWhiteUtility.CoolLedLm(CoolAOC.Value, (ushort)CoolRatedLm.Value, (ushort)CoolRatedCurrent.Value));
                WarmLedLm.Value = (ushort)Math.Round(TunableWhiteUtility.WarmLedLm(WarmAOC.Value, (ushort)WarmRatedLm.Value, (ushort)WarmRatedCurrent.Value));
            }
        }

        /// <summary>
        /// resets the AOC ranges to the controllable ranges
        /// </summary>
        private void FixControllableAoc()
        {
            // Values other than the two handled modes leave the AOC ranges unchanged.
            if (LightOutputOverTc.Value == 0)
            {
                // Get the efficacy (lumens per amp)
                double coolEfficacy = TunableWhiteUtility.Efficacy(CoolRatedLm.Value, CoolRatedCurrent.Value);
                double warmEfficacy = TunableWhiteUtility.Efficacy(WarmRatedLm.Value, WarmRatedCurrent.Value);

                // With matched output, the shared AOC limits are split between the engines by
                // their efficacies. Each engine gets its own range.
                CoolAOC.Max = TunableWhiteUtility.CoolAocMax(CctMaximumAoc, coolEfficacy, warmEfficacy);
                WarmAOC.Max = TunableWhiteUtility.WarmAocMax(CctMaximumAoc, coolEfficacy, warmEfficacy);
                CoolAOC.Min = TunableWhiteUtility.CoolAocMin(CctMinimumAoc, coolEfficacy, warmEfficacy);
                WarmAOC.Min = TunableWhiteUtility.WarmAocMin(CctMinimumAoc, coolEfficacy, warmEfficacy);
            }
            else if (LightOutputOverTc.Value == CodeMap.qu(4))
            {
                // Independent output gives both engines the same unscaled limits.
                CoolAOC.Max = CctMaximumAoc;
                WarmAOC.Max = CctMaximumAoc;
                CoolAOC.Min = CctMinimumAoc;
                WarmAOC.Min = CctMinimumAoc;
            }
        }

        /// <summary>
        /// creates dutycycle correlated color temperatures
        /// </summary>
        private void UpdateDutyCycles()
        {
            // The table is built from the whole model, so it must hold at least as many entries as
            // the loop below reads.
            List<TunableWhiteUtility.DutyCycleTc> newDutyCycleTcs = TunableWhiteUtility.CalculateDutyCycleTcTable(this);
            // The step and bound must match the loop in InitializeDefaults that adds the entries.
            // Otherwise DutyCycles.Parameters[i] or newDutyCycleTcs[i] can be indexed past its
            // end.
            for (int i = CodeMap.qu(0); i < CodeMap.qu(29); i += CodeMap.qu(4))
            {
                DutyCycles.Parameters[i].DutyCycle.Value = newDutyCycleTcs[i].DutyCycle;
                DutyCycles.Parameters[i].Mirek.Value = newDutyCycleTcs[i].DeciMirek;
            }
        }
        #endregion
    }
}
