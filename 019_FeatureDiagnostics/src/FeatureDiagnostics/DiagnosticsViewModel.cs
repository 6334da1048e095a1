/*
 * Holds the diagnostics state shown for one feature: ten nullable device limits, the list of
 * diagnostics values and the formatting specification. Values is the single backing list, and the
 * typed properties filter it on each read. The copy constructor, used by Clone, gives the new
 * model its own list. Copy makes the target share the source's list and raises ViewModelChanged
 * once all fields are set.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

#endregion

namespace FeatureDiagnostics
{
    /// <summary>
    /// Model for controlling Feature Action View
    /// </summary>
    public class DiagnosticsViewModel : FeatureViewModel
    {
        #region Public Properties

        /// <summary>
        /// The device limits are written by DiagnosticsViewModelInitializer. They stay null until
        /// then, or when the device properties lack the diagnostics interface.
        /// </summary>
        public int? MaximumNominalCurrent { get; set; }

        public int? MaximumLedVoltage { get; set; }

        public int? DriverResistance { get; set; }

        public int? DriverBeta { get; set; }

        public int? DiagnosticsBinSetNumber { get; set; }

        public int? MainsStartingVoltage { get; set; }

        public int? MainsNominalLowVoltage { get; set; }

        public int? MainsNominalHighVoltage { get; set; }

        public int? MainsPerformanceLowVoltage { get; set; }

        public int? MainsPerformanceHighVoltage { get; set; }

        /// <summary>
        /// gets or sets diagnostics values
        /// </summary>
        public IList<DiagnosticsValue> Values
        {
            get => _values;
            set
            {
                _values = value;
                // Only replacing the whole list raises this notification. Adding to or removing
                // from the current list does not, and Copy assigns the field directly, so it skips
                // the notification too.
                InvokePropertyChanged("Values");
            }
        }

        /// <summary>
        /// gets or sets specification for diagnostics
        /// </summary>
        public DiagnosticsValueSpecification Specification { get; set; }

        /// <summary>
        /// gets diagnostic values that are of type SingleDiagnosticsValue
        /// </summary>
        public IList<SingleDiagnosticsValue> SingleDiagnosticsValues => _values.OfType<SingleDiagnosticsValue>().ToList();
        
        /// <summary>
        /// gets diagnostic values that are of type ListDiagnosticsValue
        /// </summary>
        public IList<ListDiagnosticsValue> ListDiagnosticsValues => _values.OfType<ListDiagnosticsValue>().ToList();
        
        /// <summary>
        /// gets diagnostics values that are of type TimeDiagnosticsValue
        /// </summary>
        public IList<TimeDiagnosticsValue> TimeDiagnosticsValues => _values.OfType<TimeDiagnosticsValue>().ToList();

        /// <summary>
        /// gets diagnostics values that are of type BitDiagnosticsValue
        /// </summary>
        public IList<BitDiagnosticsValue> BitDiagnosticsValues => _values.OfType<BitDiagnosticsValue>().ToList();

        #endregion

        #region Private Fields

        /// <summary>
        /// Starts as an empty list so the typed filter properties work before Values is set; each
        /// of them builds a new list with OfType on every read. They throw if Values is later set
        /// to null, and edits to their results never reach this list.
        /// </summary>
        IList<DiagnosticsValue> _values = new List<DiagnosticsValue>();

        #endregion

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="featureId"></param>
        /// <param name="readableName"></param>
        public DiagnosticsViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
                
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
        }

        /// <summary>
        /// copy constructor
        /// </summary>
        /// <param name="model"></param>
        public DiagnosticsViewModel(DiagnosticsViewModel model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Copies the list but not its elements, so the new model and the source share the same
            // DiagnosticsValue objects.
            _values = new List<DiagnosticsValue>(model.Values);

            // Specification and the device limits are copied here as in Copy(FeatureViewModel).
            Specification               = model.Specification;
            MaximumNominalCurrent       = model.MaximumNominalCurrent;
            MaximumLedVoltage           = model.MaximumLedVoltage;
            DriverResistance            = model.DriverResistance;
            DriverBeta                  = model.DriverBeta;
            DiagnosticsBinSetNumber     = model.DiagnosticsBinSetNumber;
            MainsStartingVoltage        = model.MainsStartingVoltage;
            MainsNominalLowVoltage      = model.MainsNominalLowVoltage;
            MainsNominalHighVoltage     = model.MainsNominalHighVoltage;
            MainsPerformanceLowVoltage  = model.MainsPerformanceLowVoltage;
            MainsPerformanceHighVoltage = model.MainsPerformanceHighVoltage;

            // Calls the base class Copy directly, so the override below, which would replace
            // _values with the source's own list and raise ViewModelChanged, is not run.
            base.Copy(model);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// clone 
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new DiagnosticsViewModel(this);
        }

        /// <summary>
        /// copies the model
        /// </summary>
        /// <param name="model"></param>
        public override void Copy(FeatureViewModel model)
        {
            if (model is DiagnosticsViewModel feature)
            {
                base.Copy(model);
                // Unlike the copy constructor, this shares the source's list reference, so later
                // edits to either list show in both models.
                _values = feature.Values;
                Specification               = feature.Specification;
                MaximumNominalCurrent       = feature.MaximumNominalCurrent;
                MaximumLedVoltage           = feature.MaximumLedVoltage;
                DriverResistance            = feature.DriverResistance;
                DriverBeta                  = feature.DriverBeta;
                DiagnosticsBinSetNumber     = feature.DiagnosticsBinSetNumber;
                MainsStartingVoltage        = feature.MainsStartingVoltage;
                MainsNominalLowVoltage      = feature.MainsNominalLowVoltage;
                MainsNominalHighVoltage     = feature.MainsNominalHighVoltage;
                MainsPerformanceLowVoltage  = feature.MainsPerformanceLowVoltage;
                MainsPerformanceHighVoltage = feature.MainsPerformanceHighVoltage;
                // Raised once, after every field is assigned, so listeners see a complete model.
                InvokeViewModelChanged();
            }
            else
            {
                // Also reached for a null model, because the is pattern fails on null.
                throw new ArgumentException("Model is null or we are trying to Copy between diffrent version.");
            }
        }

        /// <summary>
        /// currently not implemented
        /// </summary>
        public override void InitializeParameterDictionary()
        {
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Only the type check is done here. The limit fields, Values and Specification are not
            // compared by this method's own code; the rest is left to EqualsWithParams.
            return other is DiagnosticsViewModel && EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        #endregion
    }
}
