using FeatureGenerics;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;

namespace FeatureEol
{
    /// <summary>
    /// Editable EOL model: one integer parameter in hours, with step validation and correction
    /// delegates, clone support and comparison.
    /// </summary>
    public class EOLViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Maximum possible value of the eolValue in hours
        /// </summary>
        private const int MAXEOLVALUE = 127500;

        /// <summary>
        /// Step size for the eol value
        /// </summary>
        private const int STEPSIZEEOLVALUE = 500;

        #region Constructor Definition

        public EOLViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The parameter dictionary must exist before EOLValue is touched below, because that
            // property reads it from Parameters.
            InitializeParameterDictionary();
            // The validator and the corrector are set in both constructors, so a clone validates
            // and normalizes the same way as the original.
            ValidateModelDelegate = EOLModelValidator.ValidateStepAlignment;
            CorrectModelDelegate = EOLModelValidator.NormalizeModel;
            // A new model starts disabled, with its bounds and default value taken from the lookup
            // table.
            _enabled = false;
            EOLValue.Max = IntegerLookup.lt(5);
            EOLValue.Min = 0;
            EOLValue.Value = IntegerLookup.lt(17);
        }

        /// <summary>
        /// Copy Constructor (needed for clone)
        /// </summary>
        /// <param name="model"> Parameter contains the model which has to be cloned</param>
        private EOLViewModelData(EOLViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The copy constructor builds its own dictionary before base.Copy, so the clone does
            // not share Parameter objects with the source.
            ValidateModelDelegate = EOLModelValidator.ValidateStepAlignment;
            CorrectModelDelegate = EOLModelValidator.NormalizeModel;
            // Create new model parameter dictionary
            InitializeParameterDictionary();
            // Copy given parameter
            base.Copy(model);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Step size for the EOL value
        /// </summary>
        public int StepSize => STEPSIZEEOLVALUE;

        /// <summary>
        /// The cast assumes the entry was created as Parameter&lt;int&gt; in
        /// InitializeParameterDictionary; a replaced dictionary with another type would throw here.
        /// </summary>
        public Parameter<int> EOLValue => (Parameter<int>)Parameters[ParameterNames.ValueParameterName];

        #endregion

        #region Public Methods

        /// <summary>
        /// Create a deep copy of the view model
        /// </summary>
        /// <returns>
        /// deep copied object
        /// </returns>
        public override object Clone()
        {
            // Create copy of the current model
            var featuremodel = new EOLViewModelData(this);
            // The clone comes back as EOLViewModelData, not EOLViewModel, so it has no event
            // subscriptions.
            return featuremodel;
        }

        /// <summary>
        /// This method is used to check whether the given feature and this instance of feature
        /// view model are equals (based on their configuration).
        /// </summary>
        /// <param name="other">The other feature to compare with wit.</param>
        /// <param name="compareEnable">if set to <c>true</c> [compare enable].</param>
        /// <param name="compareConfiguration">if set to <c>true</c> [compare configuration].</param>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // check whether the other model is an EOL feature model
            if (!(other is EOLViewModelData otherModel))
            {
                // Models of any other feature type never compare equal.
                return false;
            }
            // Check the basic properties: Enabled, if required
            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// This method copies the properties of the provided FeatureViewModel to this instance.
        /// </summary>
        /// <param name="model"></param>
        public override void Copy(FeatureViewModel model)
        {
            // A single change notice is raised after all properties are copied.
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// This method makes an extended comparison to another view model regarding its parameters.
        /// </summary>
        /// <param name="other">The other view model to compare with.</param>
        /// <returns>
        /// true, if the other view model has the same step size
        /// </returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            // exclude wrong model types
            if (!(other is EOLViewModelData otherModel))
            {
                return false;
            }
            // Both types use the same constant step, so this returns true for any two EOL models.
            return StepSize == otherModel.StepSize;
        }

        /// <summary>
        /// This method is used to initialize the parameter dictionary with the standard parameters
        /// of this feature.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // This is sealed because the constructors call it; an override running on a half-built
            // derived object could see uninitialized state.
            var parameters = new Dictionary<string, Parameter>
            {
                {ParameterNames.ValueParameterName, new Parameter<int>(ParameterNames.ValueParameterName, Strings.EOLValueTitle, true, (ulong)IntegerLookup.lt(18), false)
                    {Unit = FeatureGenericStrings.ViewModel_Hours}},
            };
            // The whole dictionary is replaced, so earlier Parameter references no longer belong
            // to this model.
            Parameters = parameters;
        }

        private static class ParameterNames
        {
            public static string ValueParameterName => @"EOLValue";
        }

        #endregion
    }
}
