using System.Collections.Generic;
using ActivitiesInterface;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeaturesHandler;
using FeaturesHandler.MasterFeatureHandler;
using Utility;

namespace Security.Activity
{
	/// <summary>
	/// What <see cref="HandleWelvilorActivity"/> and <see cref="HandleWelvilorSimplifiedWorkflowActivity"/>
	/// read from the workflow storage.
	/// </summary>
	public interface IHandleWelvilorActivityContent : IActivityContent
	{
		/// <summary>
		/// The OEM write protection of the loaded feature file; null when the file has none.
		/// </summary>
		OemWriteProtection OemWriteProtection { get; }

		List<IFeatureSettings> ConvertedFeatureConfigFileData { get; }

		ICommunicationManager CommunicationManager { get; }

		IDevice WriteDevice { get; }

		List<IFeatureInfo> FeatureInfos { get; }

		Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; }
	}

	/// <summary>
	/// Steps of the WELVILOR activities, as passed to SetCurrentStep and StepAndGuiMessage.
	/// </summary>
	public enum HandleWelvilorActivityStep
	{
		ComponentCommunicationInitialization,
		Complete,
		EStatus,
		End
	}
}
