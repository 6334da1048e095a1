/*
 * Holds seven byte-sized DALI 202 parameters as a feature view model. Each is stored in the
 * inherited Parameters dictionary under its FeatureSet.Dali202 key and exposed through a typed
 * property that casts the entry back to Parameter<byte>. The protected constructor builds the
 * dictionary and then sets limits and defaults. The private copy constructor builds a fresh
 * dictionary and copies values from another instance, and Clone uses it. Copy and
 * EqualsViewModelFromDevice accept only another Dali202ViewModelData and hand the work to the base
 * class.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDali202
{
    public class Dali202ViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Starts at 1.0 in the protected constructor and is carried over by the copy constructor.
        /// </summary>
        public double ProlongTimeMultiplyFactor { get; set; }

        /// <summary>
        /// Each property casts on every read, so it throws InvalidCastException if the entry under
        /// its key is not a Parameter&lt;byte&gt;.
        /// </summary>
        public Parameter<byte> EmergencyLevel
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali202.EmergencyLevel]; }
        }

        public Parameter<byte> ProlongTime
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali202.ProlongTime]; }
        }

        public Parameter<byte> FunctionTestInterval
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali202.FunctionTestInterval]; }
        }

        public Parameter<byte> DurationTestInterval
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali202.DurationTestInterval]; }
        }

        public Parameter<byte> TestExecutionTimeout
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali202.TestExecutionTimeout]; }
        }

        public Parameter<byte> LampEmergencyTime
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali202.LampEmergencyTime]; }
        }

        public Parameter<byte> LampTotalOperationTime
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Dali202.LampTotalOperationTime]; }
        }


        #region ctor

        protected Dali202ViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            ProlongTimeMultiplyFactor = 1.0;
            // The dictionary must exist before InitializeParameterLimits runs, because the limits
            // are set through the typed properties that read from it.
            InitializeParameterDictionary();
            InitializeParameterLimits();
        }

        /// <summary>
        /// Builds a fresh dictionary of new Parameter objects before base.Copy, so the clone does
        /// not share the source's dictionary. Limits are not set in this constructor, so its
        /// parameters end up with whatever base.Copy transfers.
        /// </summary>
        private Dali202ViewModelData(Dali202ViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ProlongTimeMultiplyFactor = model.ProlongTimeMultiplyFactor;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public override object Clone()
        {
            return new Dali202ViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            // A null or differently typed model fails the as-cast and is rejected with
            // ArgumentException before anything is copied.
            var copyModel = model as Dali202ViewModelData;
            if (copyModel == null)
            {
                throw new ArgumentException("Cannot copy different FeatureVeiwModels, destination needs to be type Dali202Configuration.");
            }

            base.Copy(model);
            // Raised only after the base copy has finished, passing false.
            InvokeViewModelChanged(false);
        }


        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Null or any other type compares unequal, and the two flags go unchanged to the base
            // comparison.
            var equalsModel = other as Dali202ViewModelData;
            if (equalsModel != null)
            {
                return base.EqualsWithParams(equalsModel, compareEnable, compareConfiguration);
            }
            return false;
        }

        /// <summary>
        /// Sealed because the constructors call it. Every entry is a Parameter&lt;byte&gt; built
        /// with the same flags and constant, differing only in key and display text.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.Dali202.EmergencyLevel, new Parameter<byte>(FeatureSet.Dali202.EmergencyLevel, Strings.ResourceTextTwo, true, (ulong)ConstantProvider.le(4), false) },
                { FeatureSet.Dali202.ProlongTime, new Parameter<byte>(FeatureSet.Dali202.ProlongTime, Strings.ResourceTextSeven, true, (ulong)ConstantProvider.le(4), false) },
                { FeatureSet.Dali202.FunctionTestInterval, new Parameter<byte>(FeatureSet.Dali202.FunctionTestInterval, Strings.ResourceTextFour, true, (ulong)ConstantProvider.le(4), false) },
                { FeatureSet.Dali202.DurationTestInterval, new Parameter<byte>(FeatureSet.Dali202.DurationTestInterval, Strings.ResourceTextSix, true, (ulong)ConstantProvider.le(4), false) },
                { FeatureSet.Dali202.TestExecutionTimeout, new Parameter<byte>(FeatureSet.Dali202.TestExecutionTimeout, Strings.ResourceTextOne, true, (ulong)ConstantProvider.le(4), false) },
                { FeatureSet.Dali202.LampEmergencyTime, new Parameter<byte>(FeatureSet.Dali202.LampEmergencyTime, Strings.ResourceTextThree, true, (ulong)ConstantProvider.le(4), false) },
                { FeatureSet.Dali202.LampTotalOperationTime, new Parameter<byte>(FeatureSet.Dali202.LampTotalOperationTime, Strings.ResourceTextFive, true, (ulong)ConstantProvider.le(4), false) }
            };
        }

        private void InitializeParameterLimits()
        {
            // Every parameter gets minimum 0. Maxima and defaults come from ConstantProvider.le,
            // and only DurationTestInterval uses other indices (8 and 9) for its maximum and
            // default. ProlongTime, LampEmergencyTime and LampTotalOperationTime default to 0.
            EmergencyLevel.Max = (byte)ConstantProvider.le(5);
            EmergencyLevel.Min = 0;
            EmergencyLevel.Value = (byte)ConstantProvider.le(6);

            ProlongTime.Max = (byte)ConstantProvider.le(5);
            ProlongTime.Min = 0;
            ProlongTime.Value = 0;

            FunctionTestInterval.Max = (byte)ConstantProvider.le(5);
            FunctionTestInterval.Min = 0;
            FunctionTestInterval.Value = (byte)ConstantProvider.le(7);

            DurationTestInterval.Max = (byte)ConstantProvider.le(8);
            DurationTestInterval.Min = 0;
            DurationTestInterval.Value = (byte)ConstantProvider.le(9);

            TestExecutionTimeout.Max = (byte)ConstantProvider.le(5);
            TestExecutionTimeout.Min = 0;
            TestExecutionTimeout.Value = (byte)ConstantProvider.le(7);

            LampEmergencyTime.Max = (byte)ConstantProvider.le(5);
            LampEmergencyTime.Min = 0;
            LampEmergencyTime.Value = 0;

            LampTotalOperationTime.Max = (byte)ConstantProvider.le(5);
            LampTotalOperationTime.Min = 0;
            LampTotalOperationTime.Value = 0;
        }

        #endregion
    }
}
