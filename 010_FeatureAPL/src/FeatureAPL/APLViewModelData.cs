using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;

namespace FeatureAPL
{
    /// <summary>
    /// ViewModel class for APL feature.
    /// </summary>
    public class APLViewModelData : FeatureViewModel
    {
        #region Members
        /// <summary>
        /// Holds the allowed levels used for clamping; the clamp throws on an empty list, so this
        /// must not be left empty when it runs.
        /// </summary>
        public List<int> APLValues { get; set; } = new List<int>();
        #endregion Members

        #region Default Mode
        /// <summary>
        /// The options for APL default mode.
        /// </summary>
        public enum APLDefaultMode { MinimumValue, FixedValue, DefaultValue};
        public enum APLEnablingMode { Enable, ExternalRSet };
        /// <summary>
        /// Throws if the parameter dictionary has no APLValue entry, so it is valid only after
        /// InitializeParameterDictionary has run.
        /// </summary>
        public Parameter<int> APLValue => (Parameter<int>)Parameters[APLParameters.APLValue];
        /// <summary>
        /// Property to select Default mode.
        /// </summary>        
        public APLDefaultMode DefaultMode { get; set; }
        #endregion

        #region APL Value
        public bool IsAPLWrite { get; set; }
        /// <summary>
        /// Zero or less means the clamp falls back to the APLValue parameter's value instead of
        /// this field.
        /// </summary>
        public int AplValue { get; set; }
        #endregion
     

        #region Constructors
        public APLViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Must come before UpdateAPLParameters, which reads the APLValue entry from this
            // dictionary.
            InitializeParameterDictionary();

            _enabled = true;

            // Starts the parameter with a range of 200 to 8000 and a value of 8000; device limits
            // may override these later.
            UpdateAPLParameters();

            //Set the validation delegates.
            ValidateModelDelegate = ViewModelValidator.ValidateViewModel;
            CorrectModelDelegate = ViewModelValidator.ValidateViewModelType;
        }

        private APLViewModelData(APLViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();

            DefaultMode = model.DefaultMode;
            AplValue = model.AplValue;
            // The list reference is shared, not copied, so the clone and the source see the same
            // list.
            APLValues = model.APLValues;
            IsAPLWrite = model.IsAPLWrite;

            //Set the validation delegates.
            ValidateModelDelegate = ViewModelValidator.ValidateViewModel;
            CorrectModelDelegate = ViewModelValidator.ValidateViewModelType;

            // Runs last, so the base copy can still overwrite the parameter values set above.
            base.Copy(model);
        }

        #endregion Constructors

        #region Serialize
        /// <summary>
        /// Serializes Model into a List of packed Strings
        /// </summary>
        /// <returns></returns>
        public override List<SerializedFeatureItemData> Serialize()
        {
            List<SerializedFeatureItemData> serializedItems = new List<SerializedFeatureItemData>();

            // Puts all parameter values into a single item, in the order the dictionary lists
            // them.
            SerializedFeatureItemData itemSerialData = new SerializedFeatureItemData(ReadableName, "", "", null);

            //Iterate through the parameters and add the value to the item values.
            foreach (var parameterEntry in Parameters)
            {
                //Serialize value and add it to Item Values.
                itemSerialData.ItemValues.Add(parameterEntry.Value.Serialize());
            }
            serializedItems.Add(itemSerialData);
            return serializedItems;
        }
        #endregion Serialize

        #region Clone
        /// <summary>
        /// Creates a clone of the model.
        /// </summary>
        /// <returns>Cloned Model Object</returns>
        public override Object Clone()
        {
            // Uses the private copy constructor, which raises no change event.
            return new APLViewModelData(this);
        }

        #endregion

        #region EqualsViewModelFromDevice
        /// <summary>
        /// A missing or differently typed model is never equal; the enable state is checked only
        /// when compareEnable is true.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            APLViewModelData otherModel = other as APLViewModelData;
            if (otherModel == null)
            {
                return false;
            }
            if (compareEnable)
            {
                if (FeatureEnabled != otherModel.FeatureEnabled)
                {
                    return false;
                }
            }

            return (base.EqualsWithParams(otherModel, compareEnable, compareConfiguration));

        }
        #endregion

        #region Copy
        /// <summary>
        /// Copies the model to the current object.
        /// </summary>
        /// <param name="model"></param>
        public override void Copy(FeatureViewModel model)
        {
            //First cast the model.
            APLViewModelData aplvm = (APLViewModelData)model;

                //Copy parameters seperately.
                APLValues = aplvm.APLValues;
                // The list is shared by reference, not copied.
                AplValue = aplvm.AplValue;

                //Copy all base stuff.
                base.Copy(model);

                //InvokeViewModelChanged event.
                InvokeViewModelChanged(false);
            
        }
        #endregion        

        /// <summary>
        /// Only the type is compared; APLValues, AplValue and DefaultMode play no part in equality.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            APLViewModelData otherVm = other as APLViewModelData;
            if (otherVm == null) return false;

            return true;
        }

        #region Initialize Parameters
        /// <summary>
        /// Sealed because the constructors call it; overriding it in a subclass would run code
        /// before that subclass is set up.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Dictionary<string, Parameter> parameters = new Dictionary<string, Parameter>();
            {
                parameters.Add(                 //APL value
                    APLParameters.APLValue, 
                    new Parameter<int>(APLParameters.APLValue, Strings.ViewModel_APLValue, true, (uint)nameof(APLParameters.APLValue).Length, false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_MilliAmpere
                    });

                //Update the Parameters.
                Parameters = parameters;
            }
        }
        #endregion InitializeParameterDictionary

        #region Private methods

        /// <summary>
        /// Updates the value of enable, when enable parameter is updated.
        /// </summary>
        private void UpdateEnable()
        {           
            //Update enable if the model has enable or not.
            _enabled = (HasEnabled) ? ((Parameter<int>)Parameters[FeatureGenericParameters.FeatureEnable]).Value == 1 : true;
        }        

        /// <summary>
        /// Updates the APL value based on the default mode.
        /// </summary>
        private void UpdateAPLValue()
        {
            // With FixedValue the current value is kept and simply written back.
            int CurrentModelValue = ((Parameter<int>)Parameters[APLParameters.APLValue]).Value;
            {
                if (DefaultMode == APLDefaultMode.MinimumValue)
                {
                    CurrentModelValue =  ((Parameter<int>)Parameters[APLParameters.APLValue]).Min;
                }
                else if (DefaultMode == APLDefaultMode.DefaultValue)
                {
                    CurrentModelValue =  ((Parameter<int>)Parameters[APLParameters.APLValue]).Default;
                }
                else
                {
                    // Do nothing.
                }

                //Lastly update the parameter's value.
                ((Parameter<int>)Parameters[APLParameters.APLValue]).Value = CurrentModelValue;
            }
        }
        /// <summary>
        /// Updates the APL value parameter with default min/max/value.
        /// </summary>
        private void UpdateAPLParameters()
        {
            //First set min/max and then set the value.
            ((Parameter<int>)Parameters[APLParameters.APLValue]).Min = 200;
            {
                ((Parameter<int>)Parameters[APLParameters.APLValue]).Max = 8000;

                ((Parameter<int>)Parameters[APLParameters.APLValue]).Value = 8000;

            }
        }

        #endregion Private methods
    }
}
