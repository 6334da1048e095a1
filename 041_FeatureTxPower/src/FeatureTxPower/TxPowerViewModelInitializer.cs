using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureTxPower
{
	/// <summary>
	/// Applies the device's transmit power limits to the view model.
	/// </summary>
	internal static class TxPowerViewModelInitializer
	{
		internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
		{
			if (model == null)
			{
				throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
			}
			var viewModel = model as TxPowerViewModelData;
			if (viewModel == null)
			{
				throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
			}
			var txProperties = properties as IPropertiesTxPower;
			if (txProperties == null)
			{
				return;
			}
			if (txProperties.TxPowerMinimum.HasValue)
			{
				viewModel.TxPower.Min = txProperties.TxPowerMinimum.Value;
			}
			if (txProperties.TxPowerMaximum.HasValue)
			{
				viewModel.TxPower.Max = txProperties.TxPowerMaximum.Value;
			}
		}
	}
}
