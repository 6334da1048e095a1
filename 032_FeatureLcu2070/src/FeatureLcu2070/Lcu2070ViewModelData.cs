using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeatureLcu2070
{
    [global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings()
        {
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created on first use and then reused for all later lookups.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringResources.LookupString(38861), typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string GreenGroupSettingsDescription {
            get {
                // When Culture is null, ResourceManager falls back to the current UI culture.
                return ResourceManager.GetString(StringResources.LookupString(38900), resourceCulture);
            }
        }

        internal static string PurpleGroupSettingsDescription {
            get {
                return ResourceManager.GetString(StringResources.LookupString(38811), resourceCulture);
            }
        }

        internal static string RedGroupSettingsDescription {
            get {
                return ResourceManager.GetString(StringResources.LookupString(38799), resourceCulture);
            }
        }

        internal static string YellowGroupSettingsDescription {
            get {
                return ResourceManager.GetString(StringResources.LookupString(38844), resourceCulture);
            }
        }
    }

    public class Lcu2070ViewModelData : FeatureViewModel
    {
        public Lcu2070ViewModelData(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Parameters must exist before InitializeGroupSettings runs, because that step indexes
            // the dictionary by key and would fail on an empty or null one.
            InitializeParameterDictionary();
            InitializeGroupSettings();
            // Both delegates are assigned the same way in the copy constructor, so a clone
            // validates and corrects like an original.
            this.ValidateModelDelegate = Lcu2070ModelValidator.ValidateModel;
            this.CorrectModelDelegate = new ViewModelValidator.CorrectModel(Lcu2070ModelValidator.Validate);
        }
        /// <summary>
        /// Used only by Clone. It rebuilds the parameter dictionary, then takes values from the
        /// source through base.Copy; the group defaults below are not applied here.
        /// </summary>
        private Lcu2070ViewModelData(Lcu2070ViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this.ValidateModelDelegate = Lcu2070ModelValidator.ValidateModel;
            this.CorrectModelDelegate = new ViewModelValidator.CorrectModel(Lcu2070ModelValidator.Validate);
            InitializeParameterDictionary();
            // This is the base copy, not the override, so no type check is made and no change
            // event is raised while cloning.
            base.Copy(model);
        }

        public Parameter<byte> RedGroupSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2070.RedGroupSettings]; }
        }

        public Parameter<byte> PurpleGroupSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2070.PurpleGroupSettings]; }
        }

        public Parameter<byte> GreenGroupSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2070.GreenGroupSettings]; }
        }

        public Parameter<byte> YellowGroupSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2070.YellowGroupSettings]; }
        }

        internal static string GetViewModelClassName()
        {
            return nameof(Lcu2070ViewModel);
        }

        public override object Clone()
        {
            return new Lcu2070ViewModelData(this);
        }

        /// <summary>
        /// Any other model type, or null, never counts as equal to this one.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            Lcu2070ViewModelData viewModel = other as Lcu2070ViewModelData;
            if (viewModel == null)
                return false;

            return EqualsWithParams(viewModel, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            // The type check runs before base.Copy, so a wrong model type throws and leaves this
            // instance unchanged.
            Lcu2070ViewModelData dimViewModel = model as Lcu2070ViewModelData;
            if (dimViewModel == null)
                throw new ArgumentException("LCU2070ViewModel");

            base.Copy(model);

            // Listeners are notified only after all values have been copied.
            InvokeViewModelChanged(false);
        }

        public override sealed void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                {FeatureSet.Lcu2070.RedGroupSettings, new Parameter<byte>(FeatureSet.Lcu2070.RedGroupSettings, Strings.RedGroupSettingsDescription, true, 8, false)},
                {FeatureSet.Lcu2070.PurpleGroupSettings, new Parameter<byte>(FeatureSet.Lcu2070.PurpleGroupSettings, Strings.PurpleGroupSettingsDescription, true, 8, false)},
                {FeatureSet.Lcu2070.GreenGroupSettings, new Parameter<byte>(FeatureSet.Lcu2070.GreenGroupSettings, Strings.GreenGroupSettingsDescription, true, 8, false)},
                {FeatureSet.Lcu2070.YellowGroupSettings, new Parameter<byte>(FeatureSet.Lcu2070.YellowGroupSettings, Strings.YellowGroupSettingsDescription, true, 8, false)},
            };
        }

        /// <summary>
        /// Every group gets the same limits and default from the option table. With keys 0, 1, 3,
        /// 4, 2 and 9, Min is 0 and Max is 9. First gives the key listed first, 0, as long as the
        /// dictionary keeps insertion order, which it does while nothing is removed.
        /// </summary>
        private void InitializeGroupSettings()
        {
            // HasEnabled is set to false before any group values are assigned.
            HasEnabled = false;

            ((Parameter<byte>)Parameters[FeatureSet.Lcu2070.RedGroupSettings]).Min = Lcu2070ViewModelDefaults.GroupSettings.Keys.Min();
            ((Parameter<byte>)Parameters[FeatureSet.Lcu2070.RedGroupSettings]).Max = Lcu2070ViewModelDefaults.GroupSettings.Keys.Max();
            ((Parameter<byte>)Parameters[FeatureSet.Lcu2070.RedGroupSettings]).Value = Lcu2070ViewModelDefaults.GroupSettings.Keys.First();

            ((Parameter<byte>)Parameters[FeatureSet.Lcu2070.PurpleGroupSettings]).Min = Lcu2070ViewModelDefaults.GroupSettings.Keys.Min();
            ((Parameter<byte>)Parameters[FeatureSet.Lcu2070.PurpleGroupSettings]).Max = Lcu2070ViewModelDefaults.GroupSettings.Keys.Max();
            ((Parameter<byte>)Parameters[FeatureSet.Lcu2070.PurpleGroupSettings]).Value = Lcu2070ViewModelDefaults.GroupSettings.Keys.First();

            ((Parameter<byte>)Parameters[FeatureSet.Lcu2070.GreenGroupSettings]).Min = Lcu2070ViewModelDefaults.GroupSettings.Keys.Min();
            ((Parameter<byte>)Parameters[FeatureSet.Lcu2070.GreenGroupSettings]).Max = Lcu2070ViewModelDefaults.GroupSettings.Keys.Max();
            ((Parameter<byte>)Parameters[FeatureSet.Lcu2070.GreenGroupSettings]).Value = Lcu2070ViewModelDefaults.GroupSettings.Keys.First();

            ((Parameter<byte>)Parameters[FeatureSet.Lcu2070.YellowGroupSettings]).Min = Lcu2070ViewModelDefaults.GroupSettings.Keys.Min();
            ((Parameter<byte>)Parameters[FeatureSet.Lcu2070.YellowGroupSettings]).Max = Lcu2070ViewModelDefaults.GroupSettings.Keys.Max();
            ((Parameter<byte>)Parameters[FeatureSet.Lcu2070.YellowGroupSettings]).Value = Lcu2070ViewModelDefaults.GroupSettings.Keys.First();
        }
    }

    /// <summary>
    /// Lists the allowed lamp-socket options for every colour group, keyed by the byte stored in
    /// each group parameter.
    /// </summary>
    public static class Lcu2070ViewModelDefaults
    {
        /// <summary>
        /// Each read builds a new dictionary, so callers can change the result without affecting
        /// other callers. It also means repeated reads, as in InitializeGroupSettings, each
        /// allocate a new dictionary.
        /// </summary>
        public static Dictionary<byte, string> GroupSettings
        {
            get
            {
                // The keys are not in numeric order. Code that needs the smallest or largest
                // option uses Min and Max rather than relying on the position of the first or last
                // entry.
                Dictionary<byte, string> dictionary = new Dictionary<byte, string>()
                {
                    {0, "0灯头"},
                    {1, "1灯头"},
                    {3, "3灯头"},
                    {4, "4灯头"},
                    {2, "2灯头"},
                    {9, "卡口"}
                };
                return dictionary;
            }
        }
    }
}
