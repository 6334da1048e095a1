using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureLpt
{
    /// <summary>
    /// Data model of the <see cref="LptViewModel"/>: the test to run, its execution state and
    /// result, and the test ids the device offers.
    /// </summary>
    public class LptViewModelData : FeatureViewModel
    {
        /// <summary>
        /// The device database gives the test id mask as one int, so there are 32 test ids, one a
        /// bit.
        /// </summary>
        private const byte MaxTestId = 31;

        public LptViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();

            HasEnabled = false;
            TestId.Min = 0;
            TestId.Max = MaxTestId;
            TestId.Value = 0;
            ExecutionState.Min = byte.MinValue;
            ExecutionState.Max = byte.MaxValue;
            ExecutionState.Value = byte.MinValue;
            TestResult.Min = byte.MinValue;
            TestResult.Max = byte.MaxValue;
            TestResult.Value = byte.MinValue;

            ValidateModelDelegate = LptViewModelValidator.ValidateViewModel;
            CorrectModelDelegate = LptViewModelValidator.ValidateViewModelTestId;
        }

        private LptViewModelData(LptViewModelData model)
            : this(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            Copy(model);
        }

        /// <summary>
        /// The test ids the device can run, taken from its test id mask.
        /// </summary>
        public List<byte> AvailableTestId { get; } = new List<byte>();

        public Parameter<byte> TestId
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lpt.TestId]; }
        }

        public Parameter<byte> ExecutionState
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lpt.ExecutionState]; }
        }

        public Parameter<byte> TestResult
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lpt.TestResult]; }
        }

        public override object Clone()
        {
            return new LptViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is LptViewModelData))
            {
                return false;
            }

            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override bool ExtendedEquals(FeatureViewModel other)
        {
            return other is LptViewModelData;
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);

            if (model is LptViewModelData lptModel && !ReferenceEquals(lptModel, this))
            {
                AvailableTestId.Clear();
                AvailableTestId.AddRange(lptModel.AvailableTestId);
            }

            InvokeViewModelChanged(false);
        }

        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                { FeatureSet.Lpt.TestId, new Parameter<byte>(FeatureSet.Lpt.TestId, FeatureSet.Lpt.TestId) },
                { FeatureSet.Lpt.ExecutionState, new Parameter<byte>(FeatureSet.Lpt.ExecutionState, FeatureSet.Lpt.ExecutionState) },
                { FeatureSet.Lpt.TestResult, new Parameter<byte>(FeatureSet.Lpt.TestResult, FeatureSet.Lpt.TestResult) }
            };
        }
    }
}
