using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using Utility;

namespace FeatureFccRed
{
	public class FeatureFccRed : IFeaturePlugin
	{
		public string FeatureId => FeatureSet.FccRed.FeatureId;

		public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
		{
			if (scriptId == ResourceStrings.GetString(33258))
			{
				return new FeatureDataDevice(commManager);
			}
			return null;
		}

		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
		{
			return new FccRedViewModel(FeatureSet.FccRed.FeatureId, FeatureSet.FccRed.ShortName, featureVersion);
		}

		public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
		{
			FeatureInitializer.Initialize(properties, viewModel);
		}

		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
		{
			return new FccRedDataHandler(viewModel);
		}
	}
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[DebuggerNonUserCode]
	internal class Strings
	{
		private static ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Strings()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceMan
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager(ResourceStrings.GetString(33253), typeof(Strings).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo ResourceCulture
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

		internal static string ResourceText01 => ResourceMan.GetString(ResourceStrings.GetString(33231), resourceCulture);

		internal static string ResourceText02 => ResourceMan.GetString(ResourceStrings.GetString(33219), resourceCulture);

		internal static string ResourceText03 => ResourceMan.GetString(ResourceStrings.GetString(33243), resourceCulture);

		internal static string ResourceText04 => ResourceMan.GetString(ResourceStrings.GetString(33232), resourceCulture);

		internal static string ResourceText05 => ResourceMan.GetString(ResourceStrings.GetString(33190), resourceCulture);

		internal static string ResourceText06 => ResourceMan.GetString(ResourceStrings.GetString(33212), resourceCulture);

		internal static string ResourceText07 => ResourceMan.GetString(ResourceStrings.GetString(33159), resourceCulture);

		internal static string ResourceText08 => ResourceMan.GetString(ResourceStrings.GetString(33133), resourceCulture);

		internal static string ResourceText09 => ResourceMan.GetString(ResourceStrings.GetString(33144), resourceCulture);

		internal static string ResourceText10 => ResourceMan.GetString(ResourceStrings.GetString(33089), resourceCulture);

		internal static string ResourceText11 => ResourceMan.GetString(ResourceStrings.GetString(33064), resourceCulture);

		internal static string ResourceText12 => ResourceMan.GetString(ResourceStrings.GetString(33087), resourceCulture);

		internal static string ResourceText13 => ResourceMan.GetString(ResourceStrings.GetString(33049), resourceCulture);

		internal static string ResourceText14 => ResourceMan.GetString(ResourceStrings.GetString(33508), resourceCulture);

		internal static string ResourceText15 => ResourceMan.GetString(ResourceStrings.GetString(33477), resourceCulture);

		internal static string ResourceText16 => ResourceMan.GetString(ResourceStrings.GetString(33466), resourceCulture);

		internal static string ResourceText17 => ResourceMan.GetString(ResourceStrings.GetString(33409), resourceCulture);

		internal static string ResourceText18 => ResourceMan.GetString(ResourceStrings.GetString(33378), resourceCulture);

		internal static string ResourceText19 => ResourceMan.GetString(ResourceStrings.GetString(33354), resourceCulture);

		internal static string ResourceText20 => ResourceMan.GetString(ResourceStrings.GetString(33368), resourceCulture);
	}
}
