/*
 * Holds the four driver addressing parameters (DMX address, personality, group address and group
 * size) in the Parameters dictionary, and typed properties read them back out of it. The public
 * constructor builds the dictionary and then sets minimums and starting values. Clone goes through
 * a private constructor that builds a fresh dictionary and copies the source values into it.
 * Equality checks the type and then compares the parameters.
 */
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDriverAddressing
{
    public class DriverAddressingViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Keys come from nameof of the matching properties, so renaming a property also changes
        /// its dictionary key.
        /// </summary>
        private static class ParameterKeys
        {
            public static string DmxAddressKey => nameof(DmxAddress);
            public static string PersonalityKey => nameof(Personality);
            public static string GroupAddressKey => nameof(GroupAddress);
            public static string GroupSizeKey => nameof(GroupSize);
        }
        private const int DISABLED_VALUE = 0;

        public DriverAddressingViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            _enabled = true;
            DmxAddress.Min = 1;
            DmxAddress.Value = 1;
            Personality.Min = 1;
            Personality.Value = 1;
            // Group size and group address start at 0, the disabled value. DMX address and
            // personality start at 1.
            GroupSize.Min = DISABLED_VALUE;
            GroupSize.Value = DISABLED_VALUE;
            GroupAddress.Min = DISABLED_VALUE;
            GroupAddress.Value = DISABLED_VALUE;
        }

        /// <summary>
        /// The dictionary must exist before base.Copy so the copied values have entries to land in.
        /// Calling base.Copy skips this class's Copy override, so cloning raises no change
        /// notification.
        /// </summary>
        private DriverAddressingViewModelData(DriverAddressingViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Each cast must match the type created in InitializeParameterDictionary. Personality is a
        /// byte parameter, and a mismatch throws InvalidCastException.
        /// </summary>
        public Parameter<int> DmxAddress => (Parameter<int>)Parameters[ParameterKeys.DmxAddressKey];
        public Parameter<byte> Personality => (Parameter<byte>)Parameters[ParameterKeys.PersonalityKey];
        public Parameter<int> GroupSize => (Parameter<int>)Parameters[ParameterKeys.GroupSizeKey];
        public Parameter<int> GroupAddress => (Parameter<int>)Parameters[ParameterKeys.GroupAddressKey];
        /// <summary>
        /// Reads and writes Personality.Max, so the personality count sets the upper bound of the
        /// selectable personality.
        /// </summary>
        public byte NrOfDmxPersonalities
        {
            get => Personality.Max;
            set => Personality.Max = value;
        }
        public bool HasPersonality { get; set; }

        public override object Clone()
        {
            return new DriverAddressingViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Any other view model type is unequal. Matching types are compared by
            // EqualsWithParams using the given flags.
            if (!(other is DriverAddressingViewModelData driverAddressingOther))
                return false;

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Sealed because the constructors call it, so a derived class cannot replace the
        /// dictionary setup during construction.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Assigns a new dictionary each time, which drops any values held before.
            Parameters = new Dictionary<string, Parameter>
                {
                    { ParameterKeys.DmxAddressKey, new Parameter<int>(ParameterKeys.DmxAddressKey, Strings.DmxAddressLabel,  true,     Constants.PrivilegesAlwaysEnabled, false) },
                    { ParameterKeys.PersonalityKey, new Parameter<byte>(ParameterKeys.PersonalityKey, Strings.PersonalityLabel,  true,  Constants.PrivilegesAlwaysEnabled, false)},
                    { ParameterKeys.GroupAddressKey, new Parameter<int>(ParameterKeys.GroupAddressKey,Strings.GroupAddressLabel,  true, Constants.PrivilegesAlwaysEnabled, false) },
                    { ParameterKeys.GroupSizeKey, new Parameter<int>(ParameterKeys.GroupSizeKey,Strings.GroupSizeLabel,  true, Constants.PrivilegesAlwaysEnabled, false) },
                };
        }
    }
}
