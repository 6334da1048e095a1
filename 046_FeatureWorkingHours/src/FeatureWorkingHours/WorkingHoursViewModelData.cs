/*
 * Holds one integer working-hours parameter in the inherited Parameters dictionary, under the key
 * FeatureSet.WorkingHours.Value. The public constructor sets its limits and starting value. Clone
 * goes through a private constructor that builds a fresh dictionary before copying. Equality
 * against device data is delegated to the base parameter comparison once the other model's type is
 * confirmed.
 */
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureWorkingHours
{
    /// <summary>
    /// Data model of the <see cref="WorkingHoursViewModel"/>.
    /// </summary>
    public class WorkingHoursViewModelData : FeatureViewModel
    {
        public WorkingHoursViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The dictionary must exist before the WorkingHours property is touched, since that
            // property reads from it; setting limits first would throw.
            InitializeParameterDictionary();

            HasEnabled = false;
            WorkingHours.Max = ConstantTable.lb(3);
            WorkingHours.Min = 0;
            WorkingHours.Value = 0;
        }

        private WorkingHoursViewModelData(WorkingHoursViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // A fresh dictionary is built before base.Copy(model) runs, so the clone holds its own
            // Parameter instance, not the source's.
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public Parameter<int> WorkingHours
        {
            // Throws if the entry is missing or is not a Parameter<int>.
            get { return (Parameter<int>)Parameters[ParameterKeys.WorkingHoursKey]; }
        }

        public override object Clone()
        {
            return new WorkingHoursViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            WorkingHoursViewModelData workingHoursViewModelData = other as WorkingHoursViewModelData;

            // Any model that is not a WorkingHoursViewModelData counts as unequal before the
            // parameter comparison runs.
            if (workingHoursViewModelData == null)
            {
                return false;
            }

            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);

            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Sealed because both constructors call it; each call replaces the whole dictionary,
        /// dropping any earlier parameter values.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                { ParameterKeys.WorkingHoursKey, new Parameter<int>(ParameterKeys.WorkingHoursKey, Strings.WorkingHoursLabel, true, FeatureSet.WorkingHours.MaxValueToSave, false) { Unit = FeatureGenericStrings.ViewModel_Hours } }
            };
        }

        private static class ParameterKeys
        {
            /// <summary>
            /// The same string also serves as the DataTable column and item name in the data
            /// handler.
            /// </summary>
            public static string WorkingHoursKey { get { return FeatureSet.WorkingHours.Value; } }
        }
    }
}
