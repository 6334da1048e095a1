/*
 * Holds the tilt, pan and zoom motor settings as a keyed dictionary of typed parameters inherited
 * from FeatureViewModel. Each axis has an enable flag, minimum and maximum range, a full-range
 * step count, and minimum, maximum and current speeds. The public constructor builds the
 * dictionary, attaches MotorControlValidator's validate and correct delegates, and then writes
 * limits and defaults through CreateViewModel. The private copy constructor builds the same
 * dictionary but fills it from another instance, and that is how Clone works. The typed accessor
 * properties look up the shared dictionary on every read, so they only work once
 * InitializeParameterDictionary has run.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using static FeatureGenerics.Validator.ViewModelValidator;

namespace FeatureMotorControl
{
    /// <summary>
    /// Contains a copy of the data model of the motor control settings
    /// </summary>
    public class MotorControlViewModelData : FeatureViewModel
    {
        #region Properties

        /// <summary>
        /// Parameter accessor for the EnableTilt property.
        /// </summary>
        public Parameter<bool> EnableTilt =>
            (Parameter<bool>)this.Parameters[ParameterNames.EnableTiltKey];

        /// <summary>
        /// Parameter accessor for the MinTiltRange property.
        /// </summary>
        public Parameter<int> MinTiltRange =>
            (Parameter<int>)this.Parameters[ParameterNames.MinTiltRangeKey];

        /// <summary>
        /// Parameter accessor for the MaxTiltRange property.
        /// </summary>
        public Parameter<int> MaxTiltRange =>
            (Parameter<int>)this.Parameters[ParameterNames.MaxTiltRangeKey];

        /// <summary>
        /// Parameter accessor for the TiltFullRangeSteps property.
        /// </summary>
        public Parameter<int> TiltFullRangeSteps =>
            (Parameter<int>)this.Parameters[ParameterNames.TiltFullRangeStepsKey];

        /// <summary>
        /// Parameter accessor for the MinTiltSpeed property.
        /// </summary>
        public Parameter<int> MinTiltSpeed =>
            (Parameter<int>)this.Parameters[ParameterNames.MinTiltSpeedKey];

        /// <summary>
        /// Parameter accessor for the MaxTiltSpeed property.
        /// </summary>
        public Parameter<int> MaxTiltSpeed =>
            (Parameter<int>)this.Parameters[ParameterNames.MaxTiltSpeedKey];

        /// <summary>
        /// Parameter accessor for the CurrentTiltSpeed property.
        /// </summary>
        public Parameter<int> CurrentTiltSpeed =>
            (Parameter<int>)this.Parameters[ParameterNames.CurrentTiltSpeedKey];

        /// <summary>
        /// Parameter accessor for the EnablePan property.
        /// </summary>
        public Parameter<bool> EnablePan =>
            (Parameter<bool>)this.Parameters[ParameterNames.EnablePanKey];

        /// <summary>
        /// Parameter accessor for the MinPanRange property.
        /// </summary>
        public Parameter<int> MinPanRange =>
            (Parameter<int>)this.Parameters[ParameterNames.MinPanRangeKey];

        /// <summary>
        /// Parameter accessor for the MaxPanRange property.
        /// </summary>
        public Parameter<int> MaxPanRange =>
            (Parameter<int>)this.Parameters[ParameterNames.MaxPanRangeKey];

        /// <summary>
        /// Parameter accessor for the PanFullRangeSteps property.
        /// </summary>
        public Parameter<int> PanFullRangeSteps =>
            (Parameter<int>)this.Parameters[ParameterNames.PanFullRangeStepsKey];

        /// <summary>
        /// Parameter accessor for the MinPanSpeed property.
        /// </summary>
        public Parameter<int> MinPanSpeed =>
            (Parameter<int>)this.Parameters[ParameterNames.MinPanSpeedKey];

        /// <summary>
        /// Parameter accessor for the MaxPanSpeed property.
        /// </summary>
        public Parameter<int> MaxPanSpeed =>
            (Parameter<int>)this.Parameters[ParameterNames.MaxPanSpeedKey];

        /// <summary>
        /// Parameter accessor for the CurrentPanSpeed property.
        /// </summary>
        public Parameter<int> CurrentPanSpeed =>
            (Parameter<int>)this.Parameters[ParameterNames.CurrentPanSpeedKey];

        /// <summary>
        /// Parameter accessor for the EnableZoom property.
        /// </summary>
        public Parameter<bool> EnableZoom =>
            (Parameter<bool>)this.Parameters[ParameterNames.EnableZoomKey];

        /// <summary>
        /// Parameter accessor for the MinZoomRange property.
        /// </summary>
        public Parameter<int> MinZoomRange =>
            (Parameter<int>)this.Parameters[ParameterNames.MinZoomRangeKey];

        /// <summary>
        /// Parameter accessor for the MaxZoomRange property.
        /// </summary>
        public Parameter<int> MaxZoomRange =>
            (Parameter<int>)this.Parameters[ParameterNames.MaxZoomRangeKey];

        /// <summary>
        /// Parameter accessor for the ZoomFullRangeSteps property.
        /// </summary>
        public Parameter<int> ZoomFullRangeSteps =>
            (Parameter<int>)this.Parameters[ParameterNames.ZoomFullRangeStepsKey];

        /// <summary>
        /// Parameter accessor for the MinZoomSpeed property.
        /// </summary>
        public Parameter<int> MinZoomSpeed =>
            (Parameter<int>)this.Parameters[ParameterNames.MinZoomSpeedKey];

        /// <summary>
        /// Parameter accessor for the MaxZoomSpeed property.
        /// </summary>
        public Parameter<int> MaxZoomSpeed =>
            (Parameter<int>)this.Parameters[ParameterNames.MaxZoomSpeedKey];

        /// <summary>
        /// Parameter accessor for the CurrentZoomSpeed property.
        /// </summary>
        public Parameter<int> CurrentZoomSpeed =>
            (Parameter<int>)this.Parameters[ParameterNames.CurrentZoomSpeedKey];

        /// <summary>
        /// Multiply factor to convert motor positions in device ranges to degrees of range
        /// </summary>
        public double RangeMultiplyFactor { get; private set; }

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorControlViewModelData"/> class.
        /// </summary>
        /// <param name="featureId">The feature ID.</param>
        /// <param name="readableName">Name of the readable.</param>
        /// <param name="featureVersion">The feature version.</param>
        /// <param name="featureIdExtension">The optional extension of the feature ID.</param>
        public MotorControlViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The dictionary must exist before CreateViewModel runs, because CreateViewModel reads
            // every entry through the dictionary indexer and casts it; swapping the order would
            // fail on the first lookup. InitializeParameterDictionary is sealed, so calling this
            // virtual method from the constructor can never dispatch to an override in a further
            // derived class whose own constructor has not run yet.
            this.InitializeParameterDictionary();
            // Both delegates are static method groups, so they capture no instance. Every
            // instance, including clones, shares the same validation and range-correction logic
            // and holds no reference back to the object that created it.
            this.ValidateModelDelegate = MotorControlValidator.ValidateMotorControl;
            this.CorrectModelDelegate = MotorControlValidator.ValidateMotorControlRanges;
            // CreateViewModel runs last and writes Max, Min and Value for every int parameter,
            // plus the three enable flags and RangeMultiplyFactor. A parameter added to the
            // dictionary without matching lines there keeps only what its Parameter constructor
            // gave it.
            CreateViewModel();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorControlViewModelData"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        private MotorControlViewModelData(MotorControlViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // A new dictionary with new Parameter objects is created first, so this instance does
            // not reuse the source's dictionary object. Filling it with the source's data is left
            // to base.Copy below, which needs every key to be present already.
            this.InitializeParameterDictionary();
            // The delegates are assigned again here because this constructor chains only to the
            // base constructor, not to the public one that also sets them.
            this.ValidateModelDelegate = MotorControlValidator.ValidateMotorControl;
            this.CorrectModelDelegate = MotorControlValidator.ValidateMotorControlRanges;
            // base.Copy is called directly instead of this.Copy. That skips the type check, which
            // is already guaranteed by the parameter type, and raises no ViewModelChanged
            // notification while the object is still being built. CreateViewModel is not called,
            // so RangeMultiplyFactor is taken from the source instead.
            base.Copy(model);
            // RangeMultiplyFactor has a private setter, and CreateViewModel and this line are the
            // only places in the class that write it. A clone therefore carries the source's
            // factor unchanged.
            this.RangeMultiplyFactor = model.RangeMultiplyFactor;
        }

        #endregion // Constructor

        #region Methods

        /// <summary>
        /// Clone method to create a deep copy of this view model.
        /// </summary>
        /// <returns>The clone.</returns>
        public override object Clone()
        {
            // Clone goes through the private copy constructor rather than the public one, so the
            // defaults written by CreateViewModel are never applied on top of the copied values.
            // The result is typed as object, so callers cast it back to MotorControlViewModelData
            // before using the accessors.
            return new MotorControlViewModelData(this);
        }

        /// <summary>
        /// Equalses the view model from device.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <param name="compareEnable">if set to <c>true</c> [compare enable].</param>
        /// <param name="compareConfiguration">if set to <c>true</c> [compare configuration].</param>
        /// <returns>The result.</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // The as-cast yields null both when other is null and when it is a different
            // FeatureViewModel type, so both cases reach the false branch below without throwing.
            // An instance of a class derived from MotorControlViewModelData would pass the cast.
            MotorControlViewModelData otherViewModel = other as MotorControlViewModelData;

            if (otherViewModel == null)
            {
                return false;
            }
            else
            {
                // The two flags are passed through unchanged; which parameters each flag includes
                // or leaves out of the comparison is decided inside EqualsWithParams, not here.
                return base.EqualsWithParams(otherViewModel, compareEnable, compareConfiguration);
            }
        }

        /// <summary>
        /// Copies the content of the passed viewmodel
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Unlike EqualsViewModelFromDevice, a null or wrongly typed argument is treated as an
            // error here rather than as a false result. The as-cast gives null for both, and the
            // throw below fires before base.Copy can change anything on this instance.
            MotorControlViewModelData viewModel = model as MotorControlViewModelData;

            if (viewModel == null)
            {
                throw new ArgumentException("MotorControlViewModelData object expected!");
            }

            // The original model reference is passed on, not the cast viewModel, because the cast
            // served only as the type check. Subscribers are notified only after base.Copy
            // returns, so handlers see the copied values; if base.Copy throws, no notification is
            // raised.
            base.Copy(model);

            //Update subscribers
            this.InvokeViewModelChanged(true);
        }

        /// <summary>
        /// Initializes the parameter dictionary and creates all parameters with a default null value and minimum and maximum range
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Each entry's key is also the first Parameter constructor argument, and all entries
            // share the same remaining constructor arguments. The collection initializer calls Add
            // for every pair, so if two ParameterNames properties ever returned the same string,
            // construction would throw ArgumentException. Range parameters get the degrees unit
            // and speed parameters get the degrees-per-second unit; the enable flags and
            // full-range step counts get no unit.
            Dictionary<string, Parameter> initDictionary = new Dictionary<string, Parameter>
            {
                { ParameterNames.EnableTiltKey, new Parameter<bool>(ParameterNames.EnableTiltKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) },
                { ParameterNames.MinTiltRangeKey, new Parameter<int>(ParameterNames.MinTiltRangeKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees } },
                { ParameterNames.MaxTiltRangeKey, new Parameter<int>(ParameterNames.MaxTiltRangeKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees } },
                { ParameterNames.TiltFullRangeStepsKey, new Parameter<int>(ParameterNames.TiltFullRangeStepsKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) },
                { ParameterNames.MinTiltSpeedKey, new Parameter<int>(ParameterNames.MinTiltSpeedKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees_sec } },
                { ParameterNames.MaxTiltSpeedKey, new Parameter<int>(ParameterNames.MaxTiltSpeedKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees_sec } },
                { ParameterNames.CurrentTiltSpeedKey, new Parameter<int>(ParameterNames.CurrentTiltSpeedKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees_sec } },
                { ParameterNames.EnablePanKey, new Parameter<bool>(ParameterNames.EnablePanKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) },
                { ParameterNames.MinPanRangeKey, new Parameter<int>(ParameterNames.MinPanRangeKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees } },
                { ParameterNames.MaxPanRangeKey, new Parameter<int>(ParameterNames.MaxPanRangeKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees } },
                { ParameterNames.PanFullRangeStepsKey, new Parameter<int>(ParameterNames.PanFullRangeStepsKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) },
                { ParameterNames.MinPanSpeedKey, new Parameter<int>(ParameterNames.MinPanSpeedKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees_sec } },
                { ParameterNames.MaxPanSpeedKey, new Parameter<int>(ParameterNames.MaxPanSpeedKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees_sec } },
                { ParameterNames.CurrentPanSpeedKey, new Parameter<int>(ParameterNames.CurrentPanSpeedKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees_sec } },
                { ParameterNames.EnableZoomKey, new Parameter<bool>(ParameterNames.EnableZoomKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) },
                { ParameterNames.MinZoomRangeKey, new Parameter<int>(ParameterNames.MinZoomRangeKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees } },
                { ParameterNames.MaxZoomRangeKey, new Parameter<int>(ParameterNames.MaxZoomRangeKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees } },
                { ParameterNames.ZoomFullRangeStepsKey, new Parameter<int>(ParameterNames.ZoomFullRangeStepsKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) },
                { ParameterNames.MinZoomSpeedKey, new Parameter<int>(ParameterNames.MinZoomSpeedKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees_sec } },
                { ParameterNames.MaxZoomSpeedKey, new Parameter<int>(ParameterNames.MaxZoomSpeedKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees_sec } },
                { ParameterNames.CurrentZoomSpeedKey, new Parameter<int>(ParameterNames.CurrentZoomSpeedKey, string.Empty, ConstantProvider.ni(6) != 0, (ulong)ConstantProvider.ni(40), ConstantProvider.ni(4) != 0) { Unit = FeatureGenericStrings.ViewModel_Degrees_sec } },
             };

            // Assigning replaces the whole dictionary, so calling this method on an instance
            // already in use drops every current value, limit and unit until CreateViewModel or a
            // copy writes them again. The typed accessor properties read Parameters on each
            // access, so they see the new entries immediately; any Parameter reference taken
            // earlier still points into the old dictionary.
            this.Parameters = initDictionary;
        }

        /// <summary>
        /// Method to create the view model.
        /// </summary>
        private void CreateViewModel()
        {
            ((Parameter<bool>)this.Parameters[ParameterNames.EnableTiltKey]).Value = ConstantProvider.ni(6) != 0;
            // Constructor-built instances set this factor here; the copy constructor copies it
            // from the source. For each int parameter below, Max is set before Min and Value. Keep the
            // Value assignment last, so that the default is applied once its limits are already in
            // place.
            this.RangeMultiplyFactor = ConstantProvider.vi(0);
            ((Parameter<int>)this.Parameters[ParameterNames.MinTiltRangeKey]).Max = ConstantProvider.ni(9);
            ((Parameter<int>)this.Parameters[ParameterNames.MinTiltRangeKey]).Min = ConstantProvider.ni(41);
            ((Parameter<int>)this.Parameters[ParameterNames.MinTiltRangeKey]).Value = ConstantProvider.ni(14);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxTiltRangeKey]).Max = ConstantProvider.ni(9);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxTiltRangeKey]).Min = ConstantProvider.ni(41);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxTiltRangeKey]).Value = ConstantProvider.ni(15);
            ((Parameter<int>)this.Parameters[ParameterNames.TiltFullRangeStepsKey]).Max = ConstantProvider.ni(40);
            ((Parameter<int>)this.Parameters[ParameterNames.TiltFullRangeStepsKey]).Min = ConstantProvider.ni(6);
            ((Parameter<int>)this.Parameters[ParameterNames.TiltFullRangeStepsKey]).Value = ConstantProvider.ni(16);
            ((Parameter<int>)this.Parameters[ParameterNames.MinTiltSpeedKey]).Max = ConstantProvider.ni(24);
            ((Parameter<int>)this.Parameters[ParameterNames.MinTiltSpeedKey]).Min = ConstantProvider.ni(4);
            ((Parameter<int>)this.Parameters[ParameterNames.MinTiltSpeedKey]).Value = ConstantProvider.ni(4);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxTiltSpeedKey]).Max = ConstantProvider.ni(24);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxTiltSpeedKey]).Min = ConstantProvider.ni(4);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxTiltSpeedKey]).Value = ConstantProvider.ni(24);
            ((Parameter<int>)this.Parameters[ParameterNames.CurrentTiltSpeedKey]).Max = ConstantProvider.ni(24);
            ((Parameter<int>)this.Parameters[ParameterNames.CurrentTiltSpeedKey]).Min = ConstantProvider.ni(4);
            ((Parameter<int>)this.Parameters[ParameterNames.CurrentTiltSpeedKey]).Value = ConstantProvider.ni(11);
            ((Parameter<bool>)this.Parameters[ParameterNames.EnablePanKey]).Value = ConstantProvider.ni(6) != 0;
            ((Parameter<int>)this.Parameters[ParameterNames.MinPanRangeKey]).Max = ConstantProvider.ni(9);
            ((Parameter<int>)this.Parameters[ParameterNames.MinPanRangeKey]).Min = ConstantProvider.ni(41);
            ((Parameter<int>)this.Parameters[ParameterNames.MinPanRangeKey]).Value = ConstantProvider.ni(17);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxPanRangeKey]).Max = ConstantProvider.ni(9);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxPanRangeKey]).Min = ConstantProvider.ni(41);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxPanRangeKey]).Value = ConstantProvider.ni(18);
            ((Parameter<int>)this.Parameters[ParameterNames.PanFullRangeStepsKey]).Max = ConstantProvider.ni(40);
            ((Parameter<int>)this.Parameters[ParameterNames.PanFullRangeStepsKey]).Min = ConstantProvider.ni(6);
            ((Parameter<int>)this.Parameters[ParameterNames.PanFullRangeStepsKey]).Value = ConstantProvider.ni(19);
            ((Parameter<int>)this.Parameters[ParameterNames.MinPanSpeedKey]).Max = ConstantProvider.ni(24);
            ((Parameter<int>)this.Parameters[ParameterNames.MinPanSpeedKey]).Min = ConstantProvider.ni(4);
            ((Parameter<int>)this.Parameters[ParameterNames.MinPanSpeedKey]).Value = ConstantProvider.ni(4);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxPanSpeedKey]).Max = ConstantProvider.ni(24);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxPanSpeedKey]).Min = ConstantProvider.ni(4);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxPanSpeedKey]).Value = ConstantProvider.ni(24);
            ((Parameter<int>)this.Parameters[ParameterNames.CurrentPanSpeedKey]).Max = ConstantProvider.ni(24);
            ((Parameter<int>)this.Parameters[ParameterNames.CurrentPanSpeedKey]).Min = ConstantProvider.ni(4);
            ((Parameter<int>)this.Parameters[ParameterNames.CurrentPanSpeedKey]).Value = ConstantProvider.ni(11);
            ((Parameter<bool>)this.Parameters[ParameterNames.EnableZoomKey]).Value = ConstantProvider.ni(6) != 0;
            ((Parameter<int>)this.Parameters[ParameterNames.MinZoomRangeKey]).Max = ConstantProvider.ni(9);
            ((Parameter<int>)this.Parameters[ParameterNames.MinZoomRangeKey]).Min = ConstantProvider.ni(41);
            ((Parameter<int>)this.Parameters[ParameterNames.MinZoomRangeKey]).Value = ConstantProvider.ni(17);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxZoomRangeKey]).Max = ConstantProvider.ni(9);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxZoomRangeKey]).Min = ConstantProvider.ni(41);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxZoomRangeKey]).Value = ConstantProvider.ni(18);
            ((Parameter<int>)this.Parameters[ParameterNames.ZoomFullRangeStepsKey]).Max = ConstantProvider.ni(40);
            ((Parameter<int>)this.Parameters[ParameterNames.ZoomFullRangeStepsKey]).Min = ConstantProvider.ni(6);
            ((Parameter<int>)this.Parameters[ParameterNames.ZoomFullRangeStepsKey]).Value = ConstantProvider.ni(19);
            ((Parameter<int>)this.Parameters[ParameterNames.MinZoomSpeedKey]).Max = ConstantProvider.ni(24);
            ((Parameter<int>)this.Parameters[ParameterNames.MinZoomSpeedKey]).Min = ConstantProvider.ni(4);
            ((Parameter<int>)this.Parameters[ParameterNames.MinZoomSpeedKey]).Value = ConstantProvider.ni(4);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxZoomSpeedKey]).Max = ConstantProvider.ni(24);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxZoomSpeedKey]).Min = ConstantProvider.ni(4);
            ((Parameter<int>)this.Parameters[ParameterNames.MaxZoomSpeedKey]).Value = ConstantProvider.ni(24);
            ((Parameter<int>)this.Parameters[ParameterNames.CurrentZoomSpeedKey]).Max = ConstantProvider.ni(24);
            ((Parameter<int>)this.Parameters[ParameterNames.CurrentZoomSpeedKey]).Min = ConstantProvider.ni(4);
            ((Parameter<int>)this.Parameters[ParameterNames.CurrentZoomSpeedKey]).Value = ConstantProvider.ni(11);
        }
        #endregion // Methods

        #region Parameter names

        /// <summary>
        /// Keys of the parameters in the parameter dictionary.
        /// </summary>
        private static class ParameterNames
        {
            /// <summary>
            /// Each key is an expression-bodied property, so StringLookup.nf is called again on
            /// every access instead of once. The returned strings must all differ, because they
            /// serve both as dictionary keys and as the names passed to each Parameter. A key with
            /// no matching dictionary entry makes its accessor throw KeyNotFoundException.
            /// </summary>
            public static string EnableTiltKey => StringLookup.nf(22768);

            /// <summary>
            /// In CreateViewModel the minimum and maximum range parameters of an axis get the same
            /// Max and Min arguments and differ only in their default Value. Keeping a sensible
            /// relation between the two values is therefore left to the validator delegates, not to
            /// the parameter limits.
            /// </summary>
            public static string MinTiltRangeKey => StringLookup.nf(22765);

            public static string MaxTiltRangeKey => StringLookup.nf(22744);

            /// <summary>
            /// The full-range step parameters get their Max and Min from different ConstantProvider
            /// arguments than the range parameters. They also carry no unit, unlike the range and
            /// speed parameters next to them.
            /// </summary>
            public static string TiltFullRangeStepsKey => StringLookup.nf(22731);

            public static string MinTiltSpeedKey => StringLookup.nf(22840);

            public static string MaxTiltSpeedKey => StringLookup.nf(22827);

            /// <summary>
            /// All three current-speed parameters are bounded by the same Max and Min arguments as
            /// the minimum and maximum speeds of their axis. They share one default argument across
            /// tilt, pan and zoom.
            /// </summary>
            public static string CurrentTiltSpeedKey => StringLookup.nf(22822);

            /// <summary>
            /// The pan keys follow the same seven-key pattern as tilt. In CreateViewModel the pan
            /// range and step defaults use different arguments from tilt, while pan and zoom share
            /// the same defaults.
            /// </summary>
            public static string EnablePanKey => StringLookup.nf(22805);

            public static string MinPanRangeKey => StringLookup.nf(22787);

            public static string MaxPanRangeKey => StringLookup.nf(22911);

            /// <summary>
            /// This key is used both in InitializeParameterDictionary and in CreateViewModel, so
            /// renaming or changing it must keep both in step with the PanFullRangeSteps accessor.
            /// </summary>
            public static string PanFullRangeStepsKey => StringLookup.nf(22891);

            public static string MinPanSpeedKey => StringLookup.nf(22873);

            public static string MaxPanSpeedKey => StringLookup.nf(22869);

            public static string CurrentPanSpeedKey => StringLookup.nf(22849);

            /// <summary>
            /// The zoom keys repeat the pan pattern. Zoom range and step parameters get the same
            /// limits, defaults and degree units as pan in the shown code.
            /// </summary>
            public static string EnableZoomKey => StringLookup.nf(22961);

            public static string MinZoomRangeKey => StringLookup.nf(22958);

            public static string MaxZoomRangeKey => StringLookup.nf(22937);

            /// <summary>
            /// Like the other full-range step keys, this entry is created without a unit and gets
            /// its limits from the same arguments as the tilt and pan step counts.
            /// </summary>
            public static string ZoomFullRangeStepsKey => StringLookup.nf(22932);

            public static string MinZoomSpeedKey => StringLookup.nf(23033);

            public static string MaxZoomSpeedKey => StringLookup.nf(23028);

            /// <summary>
            /// This is the last key. A new parameter needs a key here, an entry in
            /// InitializeParameterDictionary, limits and a default in CreateViewModel, and a typed
            /// accessor; otherwise its accessor or the cast in CreateViewModel throws at run time.
            /// </summary>
            public static string CurrentZoomSpeedKey => StringLookup.nf(23015);
        }

        #endregion // Parameter names
    }
}
