using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureTxPower
{
	/// <summary>
	/// Data of the transmit power feature: one signed TxPower parameter, keyed by
	/// FeatureSet.TxPower.TxPower.
	/// </summary>
	public class TxPowerViewModelData : FeatureViewModel
	{
		public TxPowerViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
		{
			InitializeParameterDictionary();
			TxPower.Min = sbyte.MinValue;
			TxPower.Max = sbyte.MaxValue;
		}

		private TxPowerViewModelData(TxPowerViewModelData model)
			: base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
		{
			InitializeParameterDictionary();
			base.Copy(model);
		}

		public Parameter<sbyte> TxPower => (Parameter<sbyte>)Parameters[FeatureSet.TxPower.TxPower];

		public override object Clone()
		{
			return new TxPowerViewModelData(this);
		}

		public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
		{
			return other is TxPowerViewModelData && EqualsWithParams(other, compareEnable, compareConfiguration);
		}

		public override void InitializeParameterDictionary()
		{
			Parameters = new Dictionary<string, Parameter>
			{
				{ FeatureSet.TxPower.TxPower, new Parameter<sbyte>(FeatureSet.TxPower.TxPower, FeatureSet.TxPower.GetTxPowerName()) }
			};
		}
	}
}
