using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Resources;
using System.Globalization;

namespace FeatureResetModulesValuesCommand
{
    public class ResetModulesValuesCommandViewModelData : FeatureViewModel
    {
        public ResetModulesValuesCommandViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            InitializeViewModel();
        }

        private ResetModulesValuesCommandViewModelData(ResetModulesValuesCommandViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        #region Parameter Declarations 

        public Parameter<int> SetLampUpTime => (Parameter<int>)Parameters[ParameterKeys.LampUpTimeKey];
        public Parameter<bool> ResetEnabled => (Parameter<bool>)Parameters[ParameterKeys.ResetEnabledKey];
        #endregion Parameter Declarations 

        public override object Clone()
        {
            return new ResetModulesValuesCommandViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (other is ResetModulesValuesCommandViewModelData otherViewModel)
            {                
                if (ResetEnabled.Value)
                {
                    if (otherViewModel.ResetEnabled.Value)
                    {
                        ResetEnabled.Value = false;
                    }
                }
            }

            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            if (!(model is ResetModulesValuesCommandViewModelData))
            {
                throw new ArgumentException(Strings.ViewModel_CopyObjectNotOfExpectedTypeError);
            }
            base.Copy(model);

            base.InvokeViewModelChanged(true);
        }

        #region Parameter Dictionary 

        public sealed override void InitializeParameterDictionary()
        {
            var parameters = new Dictionary<string, Parameter>();

            parameters.Add(ParameterKeys.LampUpTimeKey, new Parameter<int>(ParameterKeys.LampUpTimeKey, Strings.LocalizedText) { Unit =  FeatureGenericStrings.ViewModel_Hours});
            parameters.Add(ParameterKeys.ResetEnabledKey, new Parameter<bool>(ParameterKeys.ResetEnabledKey, ""));

            Parameters = parameters;
        }

        private static class ParameterKeys
        {
            public static string LampUpTimeKey => "SetLampUpTime";
            public static string ResetEnabledKey => "ResetEnabled";
        }

        #endregion Parameter Dictionary 

        private void InitializeViewModel() 
        {
            #region Default Value Initializations 

            HasEnabled = true;
            ((Parameter<int>)Parameters[ParameterKeys.LampUpTimeKey]).Min = 0;
            ((Parameter<int>)Parameters[ParameterKeys.LampUpTimeKey]).Max = 1000000;
            ((Parameter<bool>)Parameters[ParameterKeys.ResetEnabledKey]).Value = false;
            ((Parameter<int>)Parameters[ParameterKeys.LampUpTimeKey]).Value = 0;
            
            #endregion Default Value Initializations 
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(global::FeatureResetModulesValuesCommand.StringsInfo.File, typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string LocalizedText {
            get {
                return ResourceManager.GetString("ViewModel_SetLampUpTimeDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copy Failed: Object is not of expected type..
        /// </summary>
        internal static string ViewModel_CopyObjectNotOfExpectedTypeError {
            get {
                return ResourceManager.GetString("ViewModel_CopyObjectNotOfExpectedTypeError", resourceCulture);
            }
        }
    }
}
