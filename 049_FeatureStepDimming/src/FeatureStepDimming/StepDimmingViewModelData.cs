using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureStepDimming
{
	/// <summary>
	/// Data model of the <see cref="StepDimmingViewModel"/>: the mode and the active dim levels of
	/// the bi-level and the two tri-level lines, each one byte of the device.
	/// </summary>
	public class StepDimmingViewModelData : FeatureViewModel
	{
		public StepDimmingViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
		{
			InitializeParameterDictionary();

			// Until the device limits are applied, each value may take the whole byte range.
			foreach (Parameter parameter in Parameters.Values)
			{
				var value = (Parameter<byte>)parameter;
				value.Min = byte.MinValue;
				value.Max = byte.MaxValue;
				value.Value = byte.MinValue;
			}
		}

		private StepDimmingViewModelData(StepDimmingViewModelData model)
			: base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
		{
			InitializeParameterDictionary();
			base.Copy(model);
		}

		public Parameter<byte> Mode
		{
			get { return (Parameter<byte>)Parameters[FeatureSet.StepDimming.Mode]; }
		}

		public Parameter<byte> BiLevelActiveDimLevel
		{
			get { return (Parameter<byte>)Parameters[FeatureSet.StepDimming.BiLevelActiveDimLevel]; }
		}

		public Parameter<byte> TriLevelLine1ActiveDimLevel
		{
			get { return (Parameter<byte>)Parameters[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel]; }
		}

		public Parameter<byte> TriLevelLine2ActiveDimLevel
		{
			get { return (Parameter<byte>)Parameters[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel]; }
		}

		public override object Clone()
		{
			return new StepDimmingViewModelData(this);
		}

		public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
		{
			if (!(other is StepDimmingViewModelData))
			{
				return false;
			}

			return base.EqualsWithParams(other, compareEnable, compareConfiguration);
		}

		public override bool ExtendedEquals(FeatureViewModel other)
		{
			return other is StepDimmingViewModelData;
		}

		public override void Copy(FeatureViewModel model)
		{
			base.Copy(model);

			InvokeViewModelChanged(false);
		}

		public sealed override void InitializeParameterDictionary()
		{
			Parameters = new Dictionary<string, Parameter>()
			{
				{ FeatureSet.StepDimming.Mode, new Parameter<byte>(FeatureSet.StepDimming.Mode, FeatureSet.StepDimming.Mode) },
				{ FeatureSet.StepDimming.BiLevelActiveDimLevel, new Parameter<byte>(FeatureSet.StepDimming.BiLevelActiveDimLevel, FeatureSet.StepDimming.BiLevelActiveDimLevel) },
				{ FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel, new Parameter<byte>(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel, FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel) },
				{ FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel, new Parameter<byte>(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel, FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel) }
			};
		}
	}
}
