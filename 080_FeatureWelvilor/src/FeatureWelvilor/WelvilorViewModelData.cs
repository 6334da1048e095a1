/*
 * Holds the editable state of one feature: a list of WelvilorFeature entries, two enable flags,
 * and eight string parameters (four password, four verify) kept in the inherited Parameters
 * dictionary under keys from ParameterNames. Both constructors install
 * PasswordValidator.ValidateViewModel and rebuild the dictionary before any value is read or
 * copied into it. SetEnabledFeatures turns a list of ids into Selected flags, then raises change
 * events and validates. Clone and Copy deep-clone the feature list. ExtendedEquals compares only
 * that list, while EqualsViewModelFromDevice hands the comparison to the inherited
 * EqualsWithParams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;
using Utility;

namespace FeatureWelvilor
{
    public class WelvilorViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Copy replaces this list with a new one instead of filling it, so code still holding the
        /// old list does not see the copied entries.
        /// </summary>
        public List<WelvilorFeature> Features { get; private set; }

        public bool EnabledIsRead { get; set; }

        public bool IsEnabledInDriver { get; set; }

        /// <summary>
        /// Each accessor looks its key up in the dictionary built by InitializeParameterDictionary,
        /// so it works only after that has run, and the cast depends on every entry being a
        /// Parameter&lt;string&gt;.
        /// </summary>
        public Parameter<string> Password0 => (Parameter<string>)this.Parameters[ParameterNames.Password0Name];

        public Parameter<string> Password1 => (Parameter<string>)this.Parameters[ParameterNames.Password1Name];

        public Parameter<string> Password2 => (Parameter<string>)this.Parameters[ParameterNames.Password2Name];

        public Parameter<string> Password3 => (Parameter<string>)this.Parameters[ParameterNames.Password3Name];

        public Parameter<string> Verify0 => (Parameter<string>)this.Parameters[ParameterNames.Verify0Name];

        public Parameter<string> Verify1 => (Parameter<string>)this.Parameters[ParameterNames.Verify1Name];

        public Parameter<string> Verify2 => (Parameter<string>)this.Parameters[ParameterNames.Verify2Name];

        public Parameter<string> Verify3 => (Parameter<string>)this.Parameters[ParameterNames.Verify3Name];

        public WelvilorViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Validation of this model goes through PasswordValidator rather than any default
            // delegate.
            this.ValidateModelDelegate = PasswordValidator.ValidateViewModel;
            this.Features = new List<WelvilorFeature>();
            // The dictionary must exist first, because ClearPasswords writes through the accessor
            // properties.
            this.InitializeParameterDictionary();
            this.ClearPasswords();
        }

        /// <summary>
        /// Copy constructor used by Clone. The dictionary must exist before base.Copy runs so that
        /// the parameter values have somewhere to go. Features are cloned one by one, so the copy
        /// shares no WelvilorFeature instances with the source.
        /// </summary>
        private WelvilorViewModelData(WelvilorViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this.ValidateModelDelegate = PasswordValidator.ValidateViewModel;
            this.Features = new List<WelvilorFeature>(model.Features.Select(x => x.Clone()));
            this.IsEnabledInDriver = model.IsEnabledInDriver;
            this.EnabledIsRead = model.EnabledIsRead;
            this.InitializeParameterDictionary();
            // base.Copy is called directly, not the override below, so construction raises no
            // ViewModelChanged event.
            base.Copy(model);
        }

        public override object Clone()
        {
            return new WelvilorViewModelData(this);
        }

        /// <summary>
        /// Duplicates are collapsed and Alo and AloMin are always added as a pair. For example,
        /// [Alo, X, Alo] becomes [Alo, AloMin, X]. Ids with no matching entry in Features are kept
        /// in the list but change nothing.
        /// </summary>
        public void SetEnabledFeatures(List<string> enabledFeatureIds, bool featuresReadFromDevice = false)
        {
            List<string> enabledIds = new List<string>();
            foreach (string enabledFeatureId in enabledFeatureIds)
            {
                if (!enabledIds.Contains(enabledFeatureId))
                    enabledIds.Add(enabledFeatureId);
                if (enabledFeatureId == FeatureSet.Alo.FeatureId)
                {
                    if (!enabledIds.Contains(FeatureSet.AloMin.FeatureId))
                        enabledIds.Add(FeatureSet.AloMin.FeatureId);
                }
                else if (enabledFeatureId == FeatureSet.AloMin.FeatureId)
                {
                    if (!enabledIds.Contains(FeatureSet.Alo.FeatureId))
                        enabledIds.Add(FeatureSet.Alo.FeatureId);
                }
            }
            // Every entry is overwritten, so any entry whose id is missing from the list ends up
            // unselected.
            foreach (WelvilorFeature feature in Features)
            {
                feature.Selected = enabledIds.Contains(feature.FeatureId);
                // The Welvilor entry is forced on once any entry in Features is in the new list.
                // The list is checked rather than Selected, so the result does not depend on list order.
                if (feature.FeatureId == FeatureSet.Welvilor.FeatureId && Features.Any(x => enabledIds.Contains(x.FeatureId)))
                    feature.Selected = true;
            }
            // Both events and Validate run on every call, even when no Selected value changed.
            InvokeViewModelChanged(false);
            InvokeFeatureEnabledChanged();
            Validate();
        }

        /// <summary>
        /// Returns false for null or any other model type. Otherwise the result comes from
        /// EqualsWithParams with the same two flags.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is WelvilorViewModelData model))
                return false;
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Throws ArgumentException when the model is not an WelvilorViewModelData. Features are
        /// deep-cloned, so later edits to either model stay separate.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // Features and both flags are copied before base.Copy, and the change event fires only
            // once all of it is done.
            if (!(model is WelvilorViewModelData viewModel))
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, nameof(WelvilorViewModelData)));
            Features = new List<WelvilorFeature>(viewModel.Features.Select(x => x.Clone()));
            IsEnabledInDriver = viewModel.IsEnabledInDriver;
            EnabledIsRead = viewModel.EnabledIsRead;
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares entries position by position using WelvilorFeature's default equality. Two
        /// lists holding the same entries in a different order are therefore unequal. Parameters
        /// are not compared here.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            if (!(other is WelvilorViewModelData viewModel))
                return false;
            return Features.SequenceEqual(viewModel.Features);
        }

        /// <summary>
        /// Assigns a fresh dictionary of eight empty, clip-enabled Parameter&lt;string&gt; entries,
        /// each tagged with SecuredStorageGroups.Security. Calling it again discards any values
        /// already set, which is why the copy constructor runs it before base.Copy and never after.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            this.Parameters = new Dictionary<string, Parameter>()
            {
                {
                    ParameterNames.Password0Name,
                    new Parameter<string>(ParameterNames.Password0Name, string.Empty, canClip: true, (ulong) SecuredStorageGroups.Security, false)
                },
                {
                    ParameterNames.Password1Name,
                    new Parameter<string>(ParameterNames.Password1Name, string.Empty, canClip: true, (ulong) SecuredStorageGroups.Security, false)
                },
                {
                    ParameterNames.Password2Name,
                    new Parameter<string>(ParameterNames.Password2Name, string.Empty, canClip: true, (ulong) SecuredStorageGroups.Security, false)
                },
                {
                    ParameterNames.Password3Name,
                    new Parameter<string>(ParameterNames.Password3Name, string.Empty, canClip: true, (ulong) SecuredStorageGroups.Security, false)
                },
                {
                    ParameterNames.Verify0Name,
                    new Parameter<string>(ParameterNames.Verify0Name, string.Empty, canClip: true, (ulong) SecuredStorageGroups.Security, false)
                },
                {
                    ParameterNames.Verify1Name,
                    new Parameter<string>(ParameterNames.Verify1Name, string.Empty, canClip: true, (ulong) SecuredStorageGroups.Security, false)
                },
                {
                    ParameterNames.Verify2Name,
                    new Parameter<string>(ParameterNames.Verify2Name, string.Empty, canClip: true, (ulong) SecuredStorageGroups.Security, false)
                },
                {
                    ParameterNames.Verify3Name,
                    new Parameter<string>(ParameterNames.Verify3Name, string.Empty, canClip: true, (ulong) SecuredStorageGroups.Security, false)
                }
            };
        }

        /// <summary>
        /// Resets the inherited _enabled field directly and writes an empty string to all eight
        /// values through their Value setters.
        /// </summary>
        private void ClearPasswords()
        {
            _enabled = false;

            Password0.Value = string.Empty;
            Password1.Value = string.Empty;
            Password2.Value = string.Empty;
            Password3.Value = string.Empty;
            Verify0.Value = string.Empty;
            Verify1.Value = string.Empty;
            Verify2.Value = string.Empty;
            Verify3.Value = string.Empty;
        }
    }
}
