/*
 * Fills an FccRedViewModelData from device properties. Initialize checks the model's type and
 * passes it to InitializeFccRed. That method builds the selectable wireless interfaces, the
 * selected interface and its channel list from an interface bitmask, and builds the test ID list
 * from a byte mask. When the device reports neither value, the matching parameter is locked with a
 * status message.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureFccRed;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
using FeatureGenericStrings = FeatureGenerics.FeatureGenericStrings;

internal static class FeatureInitializer
{
	/// <summary>
	/// A null model throws ArgumentException, and any model other than FccRedViewModelData throws
	/// InvalidCastException. Properties that don't implement IPropertiesFccRed arrive as null and
	/// leave the model unchanged.
	/// </summary>
	internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
	{
		if (model == null)
		{
			throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
		}
		FccRedViewModelData fccRedViewModelData = model as FccRedViewModelData;
		if (fccRedViewModelData == null)
		{
			throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
		}
		InitializeFccRed(properties as IPropertiesFccRed, fccRedViewModelData);
	}

	private static void InitializeFccRed(IPropertiesFccRed properties, FccRedViewModelData model)
	{
		if (properties == null)
		{
			return;
		}
		if (properties.FccRedWirelessInterfaces.HasValue)
		{
			model.SupportedWirelessInterfaces = properties.FccRedWirelessInterfaces.Value;
			model.WirelessInterfacesList = GetWirelessInterfaces(model.SupportedWirelessInterfaces);
			// The first filtered interface becomes the selection and its channels load. An empty
			// filter result instead leaves no channels and locks the parameter.
			if (model.WirelessInterfacesList != null && model.WirelessInterfacesList.Count > 0)
			{
				model.WirelessInterface.Value = (byte)model.WirelessInterfacesList.First().Key;
				model.ChannelList = FccRedDefaults.GetInterfaceChannels(model.WirelessInterface.Value);
			}
			else
			{
				model.ChannelList = new Dictionary<int, string>();
				model.WirelessInterface.Status = ParameterStatus.Locked;
				model.WirelessInterface.StatusMessage = Strings.ResourceText12;
			}
		}
		else
		{
			// With no interface mask, a single entry keyed 0 is offered, and channels are looked
			// up for whatever value the interface parameter already holds.
			model.SupportedWirelessInterfaces = 0;
			model.WirelessInterfacesList = new Dictionary<int, string>
			{
				{
					0,
					ResourceStrings.GetString(32770)
				}
			};
			model.ChannelList = FccRedDefaults.GetInterfaceChannels(model.WirelessInterface.Value);
			model.WirelessInterface.Status = ParameterStatus.Locked;
			model.WirelessInterface.StatusMessage = Strings.ResourceText12;
		}
		List<byte> fccRedTestIdMask = properties.FccRedTestIdMask;
		if (fccRedTestIdMask != null && fccRedTestIdMask.Count > 0)
		{
			model.SupportedTestMaskIds = properties.FccRedTestIdMask;
			model.TestIdList = GetTestIds(model.SupportedTestMaskIds);
			// Returning here keeps FrtTestId unlocked.
			return;
		}
		// Four zero bytes have no bits set, so the test ID list comes out empty.
		model.TestIdList = GetTestIds(new List<byte>
		{
			0,
			0,
			0,
			0
		});
		model.FrtTestId.Status = ParameterStatus.Locked;
		model.FrtTestId.StatusMessage = Strings.ResourceText11;
	}

	private static Dictionary<int, string> GetWirelessInterfaces(byte availableInterfaces)
	{
		return FccRedDefaults.WirelessInterfaces.Where((KeyValuePair<int, string> i) => Calculation.IsBitSet(i.Key, availableInterfaces)).ToDictionary((KeyValuePair<int, string> i) => i.Key, (KeyValuePair<int, string> i) => i.Value);
	}

	/// <summary>
	/// Byte i, bit b maps to ID i*8+b. For example, the mask {0x01, 0x04} yields IDs 0 and 10.
	/// </summary>
	private static List<int> GetTestIds(List<byte> supportedTestMaskIds)
	{
		List<int> testIds = new List<int>();
		for (int i = 0; i < supportedTestMaskIds.Count; i++)
		{
			int offset = i * 8;
			byte maskByte = supportedTestMaskIds[i];
			for (int bit = 0; bit < 8; bit++)
			{
				if (Calculation.IsBitSet(bit, maskByte))
				{
					testIds.Add(offset + bit);
				}
			}
		}
		return testIds;
	}
}
