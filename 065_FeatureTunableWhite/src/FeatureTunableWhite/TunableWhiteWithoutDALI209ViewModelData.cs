/*
 * Holds the parameters of a tunable-white feature (cool and warm chromaticity x/y, physical colour
 * temperatures, rated lumen and current, AOC values, LED lumen, Tc offset, FlexTune properties and
 * a duty-cycle table) and keeps the values derived from one another in step. The constructor
 * builds the parameter dictionary, fills in defaults and wires the validator delegates. Once
 * SubscribeEvents has run, every property change goes through a dispatcher. Depending on
 * ConfigurationMethod and LightOutputOverTc, it converts between x/y and Tc, recomputes LED lumen
 * or AOC values and limits, and refreshes the duty-cycle table. A ViewModelReplaced event instead
 * recomputes all derived values at once with events suspended.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using static FeatureGenerics.Validator.ViewModelValidator;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureTunableWhite
{
    /// <summary>
    /// View model whose typed accessors read from the base Parameters dictionary, so
    /// InitializeParameterDictionary must run before any accessor or default is touched.
    /// </summary>
    public class TunableWhiteWithoutDALI209ViewModelData : FeatureViewModel
    {
        private const int TC_PHYSICAL_COOLEST_MAX = 10000;
        private const int TC_PHYSICAL_COOLEST_MIN = 1000;
        private const int TC_PHYSICAL_WARMEST_MAX = 10000;
        private const int TC_PHYSICAL_WARMEST_MIN = 1000;

        /// <summary>
        /// Order matters here: the dictionary is created first because InitializeDefaults writes
        /// Max, Min and Value through the typed accessors, which look entries up by key.
        /// </summary>
        internal TunableWhiteWithoutDALI209ViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            // Scale between the stored integer X values and the chromaticity x used by
            // TunableWhiteUtility; OnXYChanged divides by it and the Tc-to-x/y paths multiply by
            // it.
            XYMultiplyFactor = CodeMap.qu(9);
            InitializeParameterDictionary();
            InitializeDefaults();

            // The validate delegate checks the model, while the correct delegate is given the
            // validator's model-level routine.
            ValidateModelDelegate = TunableWhiteValidator.ValidateViewModel;
            CorrectModelDelegate = TunableWhiteValidator.ValidateTunableWhiteModel;
        }

        public Dictionary<int, string> ConfigurationMethodList => TunableWhiteDefaults.ConfigurationMethodList;

        public int XYMultiplyFactor { get; set; }

        /// <summary>
        /// Display list kept on the instance; neither the copy constructor nor Copy in this class
        /// transfers it.
        /// </summary>
        public Dictionary<int, string> LightOutputOverTcList { get; set; } = new Dictionary<int, string>();

        public byte CctLightOutputControlOptions { get; set; }

        public ushort CctMinimumAoc { get; set; }

        /// <summary>
        /// CctMinimumAoc and CctMaximumAoc bound the AOC range; OnAoc either copies them straight
        /// onto both channels or turns them into per-channel limits via the efficacies.
        /// </summary>
        public ushort CctMaximumAoc { get; set; }        

        /// <summary>
        /// Each accessor looks its key up in Parameters and casts the result. The Dictionary
        /// indexer throws KeyNotFoundException for a key that is not present, and the cast throws
        /// InvalidCastException if the stored entry has a different generic type.
        /// </summary>
        public Parameter<byte> ConfigurationMethod => (Parameter<byte>)Parameters[FeatureSet.TunableWhite.ConfigurationMethod];
        public Parameter<ushort> CoolX => (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.CoolX];
        public Parameter<ushort> CoolY => (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.CoolY];
        public Parameter<int> TcPhysicalCoolest => (Parameter<int>)Parameters[FeatureSet.TunableWhite.TcPhysicalCoolest];
        public Parameter<int> CoolRatedLm => (Parameter<int>)Parameters[FeatureSet.TunableWhite.CoolRatedLm];
        public Parameter<int> CoolRatedCurrent => (Parameter<int>)Parameters[FeatureSet.TunableWhite.CoolRatedCurrent];
        public Parameter<ushort> WarmX => (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.WarmX];
        public Parameter<ushort> WarmY => (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.WarmY];
        public Parameter<int> TcPhysicalWarmest => (Parameter<int>)Parameters[FeatureSet.TunableWhite.TcPhysicalWarmest];
        public Parameter<int> WarmRatedLm => (Parameter<int>)Parameters[FeatureSet.TunableWhite.WarmRatedLm];
        public Parameter<int> WarmRatedCurrent => (Parameter<int>)Parameters[FeatureSet.TunableWhite.WarmRatedCurrent];
        public Parameter<byte> LightOutputOverTc => (Parameter<byte>)Parameters[FeatureSet.TunableWhite.LightOutputOverTc];
        public Parameter<ushort> PowerOnTc => (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.PowerOnTc];
        public Parameter<ushort> CoolAOC => (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.CoolAOC];
        public Parameter<ushort> WarmAOC => (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.WarmAOC];
        public ContainerParameter<DutyCyclesParameter> DutyCycles => (ContainerParameter<DutyCyclesParameter>)Parameters[FeatureSet.TunableWhite.DutyCycles];
        public Parameter<ushort> TcCoolest => (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.TcCoolest];
        public Parameter<ushort> TcWarmest => (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.TcWarmest];
        public Parameter<ushort> SystemFailureTc => (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.SystemFailureTc];
        public Parameter<ushort> CoolLedLm => (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.CoolLedLm];
        public Parameter<ushort> WarmLedLm => (Parameter<ushort>)Parameters[FeatureSet.TunableWhite.WarmLedLm];
        public Parameter<short> TcOffset => (Parameter<short>)Parameters[FeatureSet.TunableWhite.TcOffset];
        public Parameter<int> FlexTuneProperties => (Parameter<int>)Parameters[FeatureSet.TunableWhite.FlexTuneProperties];


        /// <summary>
        /// Subscribes the two OnPropertyChanged overloads; each subscription binds to the overload
        /// whose parameter type matches that event's delegate.
        /// </summary>
        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
            // Single property changes go to the dispatcher, which recomputes only what the changed
            // name affects.
            PropertyChanged += OnPropertyChanged;
            // A whole-model replacement recomputes every derived value, since any parameter may
            // have changed.
            ViewModelReplaced += OnPropertyChanged;
        }
        /// <summary>
        /// Must remove the same two handlers added in SubscribeEvents, otherwise repeated subscribe
        /// calls would run the recomputation more than once per event.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
            PropertyChanged -= OnPropertyChanged;
            ViewModelReplaced -= OnPropertyChanged;
        }

        /// <summary>
        /// Copy constructor used by Clone. It builds a fresh parameter dictionary so the clone does
        /// not share Parameter objects with the source, then copies values through base.Copy.
        /// </summary>
        private TunableWhiteWithoutDALI209ViewModelData(TunableWhiteWithoutDALI209ViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = TunableWhiteValidator.ValidateViewModel;

            XYMultiplyFactor = model.XYMultiplyFactor;
            CorrectModelDelegate = TunableWhiteValidator.ValidateTunableWhiteModel;
            CctLightOutputControlOptions = model.CctLightOutputControlOptions;
            // Must come before base.Copy so there are Parameter objects to receive the copied
            // values.
            InitializeParameterDictionary();
            // The AOC bounds are set before OnAoc runs below, because OnAoc derives the AOC limits
            // from them.
            CctMinimumAoc = model.CctMinimumAoc;
            CctMaximumAoc = model.CctMaximumAoc;
            base.Copy(model);
            // Recomputes the AOC Min/Max from the copied rated values and bounds. In mode 0 these
            // limits are derived, not simply copied.
            OnAoc();
        }

        /// <summary>
        /// Returns a separate instance built by the copy constructor.
        /// </summary>
        public override object Clone()
        {
            return new TunableWhiteWithoutDALI209ViewModelData(this);
        }

        /// <summary>
        /// Copies another model of the same class into this one and then raises the
        /// view-model-changed notification with false.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // Any other FeatureViewModel type, or null (the is-test fails on null), is rejected
            // with an ArgumentException.
            if (!(model is TunableWhiteWithoutDALI209ViewModelData))
            {
                throw new ArgumentException(ResourceMessages.qr(39718));
            }

            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null or differently typed model compares as not equal. Otherwise the parameter
            // comparison in the base class decides, honouring the enable and configuration flags.
            return !(other is TunableWhiteWithoutDALI209ViewModelData model) ? false : base.EqualsWithParams(model, compareEnable, compareConfiguration);
        }
        
        /// <summary>
        /// Sealed so that no derived class can override the method the constructor calls. Each call
        /// replaces Parameters with a new dictionary, dropping any earlier Parameter objects and
        /// their values.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Every scalar entry is built with the same flag and ulong arguments from CodeMap;
            // only the key, the display text and the generic type differ. DutyCycles is a
            // container whose entries are added in InitializeDefaults.
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.TunableWhite.ConfigurationMethod, new Parameter<byte>(FeatureSet.TunableWhite.ConfigurationMethod, Strings.LocalizedText03, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.CoolX, new Parameter<ushort>(FeatureSet.TunableWhite.CoolX, Strings.LocalizedText07, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.CoolY, new Parameter<ushort>(FeatureSet.TunableWhite.CoolY, Strings.LocalizedText08, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.TcPhysicalCoolest, new Parameter<int>(FeatureSet.TunableWhite.TcPhysicalCoolest, Strings.LocalizedText21, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.CoolRatedLm, new Parameter<int>(FeatureSet.TunableWhite.CoolRatedLm, Strings.LocalizedText06, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.CoolRatedCurrent, new Parameter<int>(FeatureSet.TunableWhite.CoolRatedCurrent, Strings.LocalizedText05, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.WarmX, new Parameter<ushort>(FeatureSet.TunableWhite.WarmX, Strings.LocalizedText31, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.WarmY, new Parameter<ushort>(FeatureSet.TunableWhite.WarmY, Strings.LocalizedText32, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.TcPhysicalWarmest, new Parameter<int>(FeatureSet.TunableWhite.TcPhysicalWarmest, Strings.LocalizedText22, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.WarmRatedLm, new Parameter<int>(FeatureSet.TunableWhite.WarmRatedLm, Strings.LocalizedText29, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.WarmRatedCurrent, new Parameter<int>(FeatureSet.TunableWhite.WarmRatedCurrent, Strings.LocalizedText28, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.LightOutputOverTc, new Parameter<byte>(FeatureSet.TunableWhite.LightOutputOverTc, Strings.LocalizedText14, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.CoolAOC, new Parameter<ushort>(FeatureSet.TunableWhite.CoolAOC, Strings.LocalizedText04, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.WarmAOC, new Parameter<ushort>(FeatureSet.TunableWhite.WarmAOC, Strings.LocalizedText27, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.DutyCycles, new ContainerParameter<DutyCyclesParameter>(FeatureSet.TunableWhite.DutyCycles, Strings.LocalizedText10) },
                { FeatureSet.TunableWhite.CoolLedLm, new Parameter<ushort>(FeatureSet.TunableWhite.CoolLedLm, Strings.LocalizedText19, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.WarmLedLm, new Parameter<ushort>(FeatureSet.TunableWhite.WarmLedLm, Strings.LocalizedText25, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.TcOffset, new Parameter<short>(FeatureSet.TunableWhite.TcOffset, Strings.LocalizedText20, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) },
                { FeatureSet.TunableWhite.FlexTuneProperties, new Parameter<int>(FeatureSet.TunableWhite.FlexTuneProperties, Strings.LocalizedText12, CodeMap.qu(4) != 0, (ulong)CodeMap.qu(5), false) }
            };
        }

        /// <summary>
        /// Sets Max, Min and Value for each parameter, then fills the duty-cycle container. It
        /// depends on InitializeParameterDictionary having run and is called only from the public
        /// constructor, not from the copy constructor.
        /// </summary>
        public void InitializeDefaults()
        {
            // Configuration method
            ConfigurationMethod.Max = (byte)CodeMap.qu(4);
            ConfigurationMethod.Min = 0;
            ConfigurationMethod.Value = 0;
            // Only the light-output control options get a default here; the AOC bounds keep their
            // default of zero.
            CctLightOutputControlOptions = (byte)CodeMap.qu(11);

            // CoolX and CoolY start at their minimum; the warm pair below uses the same limits and
            // start values.
            CoolX.Max = (ushort)CodeMap.qu(139);
            CoolX.Min = (ushort)CodeMap.qu(140);
            CoolX.Value = (ushort)CodeMap.qu(140);
            CoolY.Max = (ushort)CodeMap.qu(141);
            CoolY.Min = (ushort)CodeMap.qu(140);
            CoolY.Value = (ushort)CodeMap.qu(140);
            TcPhysicalCoolest.Max = CodeMap.qu(142);
            TcPhysicalCoolest.Min = 0;
            // The coolest Tc starts at a different CodeMap value than the warmest Tc set further
            // down.
            TcPhysicalCoolest.Value = CodeMap.qu(143);
            CoolRatedLm.Max = CodeMap.qu(5);
            CoolRatedLm.Min = 0;
            CoolRatedLm.Value = 0;
            CoolRatedCurrent.Max = CodeMap.qu(9);
            CoolRatedCurrent.Min = 0;
            CoolRatedCurrent.Value = 0;
            WarmX.Max = (ushort)CodeMap.qu(139);
            WarmX.Min = (ushort)CodeMap.qu(140);
            WarmX.Value = (ushort)CodeMap.qu(140);
            WarmY.Max = (ushort)CodeMap.qu(141);
            WarmY.Min = (ushort)CodeMap.qu(140);
            WarmY.Value = (ushort)CodeMap.qu(140);
            TcPhysicalWarmest.Max = CodeMap.qu(142);
            TcPhysicalWarmest.Min = 0;
            TcPhysicalWarmest.Value = CodeMap.qu(6);
            WarmRatedLm.Max = CodeMap.qu(5);
            WarmRatedLm.Min = 0;
            WarmRatedLm.Value = 0;
            WarmRatedCurrent.Max = CodeMap.qu(9);
            WarmRatedCurrent.Min = 0;
            WarmRatedCurrent.Value = 0;
            LightOutputOverTc.Max = (byte)CodeMap.qu(4);
            LightOutputOverTc.Min = 0;
            LightOutputOverTc.Value = 0;
            // The AOC limits set here are only initial; OnAoc overwrites them once the event
            // handlers run.
            CoolAOC.Max = (ushort)CodeMap.qu(143);
            CoolAOC.Min = (ushort)CodeMap.qu(144);
            CoolAOC.Value = (ushort)CodeMap.qu(144);
            WarmAOC.Max = (ushort)CodeMap.qu(143);
            WarmAOC.Min = (ushort)CodeMap.qu(144);
            WarmAOC.Value = (ushort)CodeMap.qu(144);

            // Led Lm
            CoolLedLm.Max = (ushort)CodeMap.qu(9);
            CoolLedLm.Min = 0;
            CoolLedLm.Value = 0;

            WarmLedLm.Max = (ushort)CodeMap.qu(9);
            WarmLedLm.Min = 0;
            WarmLedLm.Value = 0;

            // Signed type, so the Tc offset range can extend below zero depending on the CodeMap
            // values; its default value is 0.
            TcOffset.Max = (short)CodeMap.qu(109);
            TcOffset.Min = (short)CodeMap.qu(145);
            TcOffset.Value = 0;

            // FlexTune properties
            FlexTuneProperties.Max = CodeMap.qu(4);
            FlexTuneProperties.Min = 0;
            FlexTuneProperties.Value = 0;

            // Duty cycles
            for (var i = 0; i < CodeMap.qu(29); i += CodeMap.qu(4))
            {
                // Each loop step adds one entry with the default duty cycle and mirek, tagged with
                // the FlexTune value current at this point (0 after the default above). OnXYmax
                // later indexes these entries with the same loop bounds and step, so the two loops
                // must stay aligned.
                DutyCycles.Parameters.Add(new DutyCyclesParameter(DutyCyclesParameter.DefaultDutyCycle, DutyCyclesParameter.DefaultMirek, ((Parameter<int>)Parameters[FeatureSet.TunableWhite.FlexTuneProperties]).Value));
            }
        }

        /// <summary>
        /// Handler for ViewModelReplaced: recomputes Tc limits, LED lumen, AOC limits and the
        /// duty-cycle table in that order, with events suspended so the writes do not re-enter the
        /// per-property dispatcher. OnLedLm runs before OnAoc, so it uses the AOC limits that were
        /// in place before this recomputation.
        /// </summary>
        private void OnPropertyChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            OnTc();
            OnLedLm();
            OnAoc();
            OnXYmax();
            ResumeEvents();
        }

        /// <summary>
        /// Dispatcher for single property changes. ConfigurationMethod picks which side is the
        /// input: 0 means x/y drive Tc, and the CodeMap.qu(4) value means Tc drives x/y.
        /// LightOutputOverTc picks between the AOC and LED-lumen handlers in the same way. Any
        /// other value of either selects neither branch.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // While events are suspended, for example inside OnXY or the replacement handler,
            // changes made by the recomputation itself are ignored here.
            if (!FireEvents)
            {
                return;
            }

            if (ConfigurationMethod.Value == 0)
            {
                OnXYChanged(e);
            }
            else if (ConfigurationMethod.Value == CodeMap.qu(4))
            {
                OnTcChanged(e);
            }

            if (LightOutputOverTc.Value == 0)
            {
                OnAocChanged(e);
            }
            else if (LightOutputOverTc.Value == CodeMap.qu(4))
            {
                OnLedLmChanged(e);
            }

            // Runs whatever the mode, because the duty-cycle table depends on x/y and rated values
            // in both configuration methods.
            OnDutyCyclesChanged(e);
        }

        /// <summary>
        /// Rebuilds the whole duty-cycle table when a cool or warm x/y, rated lumen or rated
        /// current value changes; changes to any other name leave it untouched.
        /// </summary>
        private void OnDutyCyclesChanged(PropertyChangedEventArgs e)
        {
            if (e.PropertyName == FeatureSet.TunableWhite.CoolX ||
                e.PropertyName == FeatureSet.TunableWhite.CoolY ||
                e.PropertyName == FeatureSet.TunableWhite.WarmX ||
                e.PropertyName == FeatureSet.TunableWhite.WarmY ||
                e.PropertyName == FeatureSet.TunableWhite.CoolRatedLm ||
                e.PropertyName == FeatureSet.TunableWhite.CoolRatedCurrent ||
                e.PropertyName == FeatureSet.TunableWhite.WarmRatedLm ||
                e.PropertyName == FeatureSet.TunableWhite.WarmRatedCurrent)
            {
                OnXYmax();
            }
        }

        /// <summary>
        /// x/y mode. Switching into this mode resets the Tc limits and rewrites x/y from the
        /// current Tc values. Editing a cool or warm x/y recomputes only that channel's physical
        /// Tc.
        /// </summary>
        private void OnXYChanged(PropertyChangedEventArgs e)
        {
            // Configuration method
            if (e.PropertyName == FeatureSet.TunableWhite.ConfigurationMethod)
            {
                OnTc();
                OnXY();
            }
            // From X, Y to Tc physical
            else if (e.PropertyName == FeatureSet.TunableWhite.CoolX ||
                    e.PropertyName == FeatureSet.TunableWhite.CoolY)
            {
                // x is the stored X divided by XYMultiplyFactor (the cast to double makes this a
                // floating division), y is the stored Y divided by CodeMap.yb(71). The
                // approximated temperature is rounded and then narrowed through ushort before
                // being stored in the int parameter.
                TcPhysicalCoolest.Value = (ushort)Math.Round(TunableWhiteUtility.ColorTemperatureApproximation((double)CoolX.Value / XYMultiplyFactor, CoolY.Value / CodeMap.yb(71)));
            }
            else if (e.PropertyName == FeatureSet.TunableWhite.WarmX ||
                    e.PropertyName == FeatureSet.TunableWhite.WarmY)
            {
                TcPhysicalWarmest.Value = (ushort)Math.Round(TunableWhiteUtility.ColorTemperatureApproximation((double)WarmX.Value / XYMultiplyFactor, WarmY.Value / CodeMap.yb(71)));
            }
        }

        /// <summary>
        /// Tc mode. Switching into this mode only adjusts the Tc limits. An edit to a physical Tc
        /// rewrites that channel's x and y, scaled by XYMultiplyFactor back to the stored integer
        /// form.
        /// </summary>
        private void OnTcChanged(PropertyChangedEventArgs e)
        {
            // Configuration method
            if (e.PropertyName == FeatureSet.TunableWhite.ConfigurationMethod)
            {
                OnTc();
            }
            // From Tc physical to X, Y
            else
            {
                // The IsValid check skips the conversion while the entered Tc is invalid, so x/y
                // keep their last values until the Tc becomes valid again.
                if (e.PropertyName == FeatureSet.TunableWhite.TcPhysicalCoolest 
                    && TcPhysicalCoolest.IsValid)
                {
                    CoolX.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalCoolest.Value) * XYMultiplyFactor);
                    CoolY.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalCoolest.Value) * XYMultiplyFactor);
                }
                if (e.PropertyName == FeatureSet.TunableWhite.TcPhysicalWarmest
                    && TcPhysicalWarmest.IsValid)
                {
                    WarmX.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalWarmest.Value) * XYMultiplyFactor);
                    WarmY.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalWarmest.Value) * XYMultiplyFactor);
                }
            }
        }

        /// <summary>
        /// AOC mode. A change to CoolAOC, the rated values or WarmLedLm recomputes the LED lumen
        /// values, which here also derives WarmAOC. A change to LightOutputOverTc or the rated
        /// values recomputes the AOC limits.
        /// </summary>
        private void OnAocChanged(PropertyChangedEventArgs e)
        {
            // The rated lumen and current names appear in both lists, so a rated change runs
            // OnLedLm first and then OnAoc.
            if (new List<string>{
                FeatureSet.TunableWhite.CoolAOC,
                FeatureSet.TunableWhite.CoolRatedLm,
                FeatureSet.TunableWhite.CoolRatedCurrent,
                FeatureSet.TunableWhite.WarmLedLm,
                FeatureSet.TunableWhite.WarmRatedLm,
                FeatureSet.TunableWhite.WarmRatedCurrent }.Contains(e.PropertyName))
            {
                OnLedLm();
            }

            if (new List<string>{
                FeatureSet.TunableWhite.LightOutputOverTc,
                FeatureSet.TunableWhite.CoolRatedLm,
                FeatureSet.TunableWhite.CoolRatedCurrent,
                FeatureSet.TunableWhite.WarmRatedLm,
                FeatureSet.TunableWhite.WarmRatedCurrent }.Contains(e.PropertyName))
            {
                OnAoc();
            }
        }

        /// <summary>
        /// LED-lumen mode. A change to either AOC or any rated value recomputes both LED lumen
        /// values from their own channel, and switching LightOutputOverTc resets the AOC limits to
        /// the CCT bounds.
        /// </summary>
        private void OnLedLmChanged(PropertyChangedEventArgs e)
        {         
            if (new List<string>{
                FeatureSet.TunableWhite.CoolAOC,
                FeatureSet.TunableWhite.CoolRatedLm,
                FeatureSet.TunableWhite.CoolRatedCurrent,
                FeatureSet.TunableWhite.WarmAOC,
                FeatureSet.TunableWhite.WarmRatedLm,
                FeatureSet.TunableWhite.WarmRatedCurrent }.Contains(e.PropertyName))
            {
                OnLedLm();
            }

            if (e.PropertyName == FeatureSet.TunableWhite.LightOutputOverTc)
            {
                OnAoc();
            }
        }

        /// <summary>
        /// Rewrites all four x/y values from the current physical Tc values. Events are suspended
        /// so these writes do not trigger OnXYChanged, which would otherwise convert back from x/y
        /// to Tc.
        /// </summary>
        private void OnXY()
        {
            SuspendEvents();
            CoolX.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalCoolest.Value) * XYMultiplyFactor);
            CoolY.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalCoolest.Value) * XYMultiplyFactor);
            WarmX.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateX(TcPhysicalWarmest.Value) * XYMultiplyFactor);
            WarmY.Value = (ushort)Math.Round(TunableWhiteUtility.ApproximateY(TcPhysicalWarmest.Value) * XYMultiplyFactor);
            ResumeEvents();
        }

        /// <summary>
        /// Only the Tc limits change, not the Tc values. x/y mode uses the wide range 0 to
        /// CodeMap.qu(142). Tc mode uses one of two ranges, chosen by whether FlexTuneProperties
        /// equals the CodeMap.qu(4) value. Any other ConfigurationMethod leaves the limits as they
        /// are.
        /// </summary>
        private void OnTc()
        {
            if (ConfigurationMethod.Value == 0)
            {
                TcPhysicalCoolest.Min = 0;
                TcPhysicalCoolest.Max = CodeMap.qu(142);

                TcPhysicalWarmest.Min = 0;
                TcPhysicalWarmest.Max = CodeMap.qu(142);
            }
            else if (ConfigurationMethod.Value == CodeMap.qu(4))
            {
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
        /// Mode 0 derives the cool LED lumen from CoolAOC and the cool rated values, gives the warm
        /// channel the same lumen, and derives WarmAOC from the cool side. The CodeMap.qu(4) mode
        /// derives each channel's lumen from its own AOC.
        /// </summary>
        private void OnLedLm()
        {
            if (LightOutputOverTc.Value == 0)
            {
                CoolLedLm.Value = (ushort)Math.Round(TunableWhiteUtility.CoolLedLm(CoolAOC.Value, (ushort)CoolRatedLm.Value, (ushort)CoolRatedCurrent.Value));
                WarmLedLm.Value = CoolLedLm.Value;

                // The linear mapping below divides by the cool AOC span, so it is used only when
                // that span is positive. Otherwise WarmAOC is worked back from the copied warm
                // lumen.
                if (CoolAOC.Max - CoolAOC.Min > 0)
                {
                    // Maps CoolAOC's position in its range onto the warm range. With cool
                    // 100..500, warm 200..400 and CoolAOC 300: 200/400 = 0.5, times (300-100) =
                    // 100, plus 200 gives 300. The cast to ushort truncates the fraction; this
                    // line does not round.
                    WarmAOC.Value = (ushort)(((double)(WarmAOC.Max - WarmAOC.Min) / (CoolAOC.Max - CoolAOC.Min)) * (CoolAOC.Value - CoolAOC.Min) + WarmAOC.Min);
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
        /// Mode 0 computes each channel's efficacy from its rated lumen and current, then splits
        /// the CCT AOC bounds into per-channel limits. In the CodeMap.qu(4) mode both channels get
        /// the CCT bounds unchanged. Max is set before Min in both branches.
        /// </summary>
        private void OnAoc()
        {
            if (LightOutputOverTc.Value == 0)
            {
                var efficacy = TunableWhiteUtility.Efficacy(CoolRatedLm.Value, CoolRatedCurrent.Value);
                var efficacy2 = TunableWhiteUtility.Efficacy(WarmRatedLm.Value, WarmRatedCurrent.Value);

                CoolAOC.Max = TunableWhiteUtility.CoolAocMax(CctMaximumAoc, efficacy, efficacy2);
                WarmAOC.Max = TunableWhiteUtility.WarmAocMax(CctMaximumAoc, efficacy, efficacy2);

                CoolAOC.Min = TunableWhiteUtility.CoolAocMin(CctMinimumAoc, efficacy, efficacy2);
                WarmAOC.Min = TunableWhiteUtility.WarmAocMin(CctMinimumAoc, efficacy, efficacy2);
            }
            else if (LightOutputOverTc.Value == CodeMap.qu(4))
            {
                CoolAOC.Max = CctMaximumAoc;
                WarmAOC.Max = CctMaximumAoc;
                CoolAOC.Min = CctMinimumAoc;
                WarmAOC.Min = CctMinimumAoc;
            }
        }

        /// <summary>
        /// Computes a duty-cycle/Tc table from the whole model and writes each row's duty cycle,
        /// and its deci-mirek as the Mirek value, into the matching container entry.
        /// </summary>
        private void OnXYmax()
        {
            var dutyCycleTc = TunableWhiteUtility.CalculateDutyCycleTcTable(this);
            
            // Uses the same bounds and step as the loop in InitializeDefaults, so it relies on the
            // container and the computed table both having an entry at every index visited.
            for (var i = 0; i < CodeMap.qu(29); i += CodeMap.qu(4))
            {
                DutyCycles.Parameters[i].DutyCycle.Value = dutyCycleTc[i].DutyCycle;
                DutyCycles.Parameters[i].Mirek.Value = dutyCycleTc[i].DeciMirek;
            }
        }
    }
}
