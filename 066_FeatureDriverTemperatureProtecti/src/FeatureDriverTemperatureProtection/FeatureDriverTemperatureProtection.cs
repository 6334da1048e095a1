using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDriverTemperatureProtection
{
	public class FeatureDriverTemperatureProtection : IFeaturePlugin
	{
		public string FeatureId => FeatureSet.DriverTemperatureProtection.FeatureId;

		public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
		{
			return scriptId switch
			{
				"Default" => new TemperatureProtectionBase(commManager), 
				"SetDimOnly" => new TemperatureProtectionLayer(commManager), 
				_ => null, 
			};
		}

		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
		{
			return new DriverTemperatureProtectionViewModel(FeatureSet.DriverTemperatureProtection.FeatureId, FeatureSet.DriverTemperatureProtection.ShortName, featureVersion);
		}

		public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
		{
			FeaturePropertyMapper.ApplyFeatureProperties(properties, viewModel);
		}

		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
		{
			return new DriverTemperatureProtectionHandler(viewModel as DriverTemperatureProtectionViewModel);
		}
	}
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[DebuggerNonUserCode]
	internal partial class Strings
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Strings()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager Resources
		{
			get
			{
				if (resourceMan == null)
				{
					ResourceManager resourceManager = (resourceMan = new ResourceManager("FeatureDriverTemperatureProtection.Strings", typeof(Strings).Assembly));
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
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

		internal static string LocalizedString01 => Resources.GetString(LookupStrings.mj(21775), resourceCulture);

		internal static string LocalizedString02 => Resources.GetString(LookupStrings.mj(21776), resourceCulture);

		internal static string LocalizedString03 => Resources.GetString(LookupStrings.mj(22004), resourceCulture);

		internal static string LocalizedString04 => Resources.GetString(LookupStrings.mj(21960), resourceCulture);

		internal static string LocalizedString05 => Resources.GetString(LookupStrings.mj(21926), resourceCulture);

		internal static string LocalizedString06 => Resources.GetString(LookupStrings.mj(21941), resourceCulture);

		internal static string LocalizedString07 => Resources.GetString(LookupStrings.mj(21889), resourceCulture);

		internal static string LocalizedString08 => Resources.GetString(LookupStrings.mj(21906), resourceCulture);

		internal static string LocalizedString09 => Resources.GetString(LookupStrings.mj(21915), resourceCulture);

		internal static string LocalizedString10 => Resources.GetString(LookupStrings.mj(22124), resourceCulture);
	}
}
