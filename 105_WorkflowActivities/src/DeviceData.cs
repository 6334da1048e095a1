using System.Collections.Generic;
using System.Linq;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using FeaturesHandler;

namespace WorkflowActivities
{
	/// <summary>
	/// The data of a configured device as the exports and logs write it: its identity, then the
	/// serialized view model of each of its features.
	/// </summary>
	internal static class DeviceData
	{
		internal static List<SerializedFeatureItemData> Serialize(IDevice device, IEnumerable<IFeatureInfo> featureInfos)
		{
			var data = new List<SerializedFeatureItemData>();
			if (device != null)
			{
				data.Add(new SerializedFeatureItemData("Device", itemValues: new List<SerializedFeatureItemData>
				{
					new SerializedFeatureItemData("DeviceName", device.DisplayName ?? string.Empty),
					new SerializedFeatureItemData("DeviceVersion", device.Version ?? string.Empty),
					new SerializedFeatureItemData("TwelveNc", device.TwelveNC ?? string.Empty),
					new SerializedFeatureItemData("DeviceIdentifier", Identifier(device))
				}));
			}

			data.AddRange(featureInfos.Where(info => info.ViewModel != null).SelectMany(info => info.ViewModel.Serialize()));
			return data;
		}

		/// <summary>
		/// The device identifier of the node, empty when the node has none.
		/// </summary>
		internal static string Identifier(IDevice device) => device?.Node.NodeInfo?.DeviceIdentifier ?? string.Empty;
	}
}
