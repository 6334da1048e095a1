using System;
using System.Linq;
using System.Xml;
using ActivitiesInterface;
using Languages.Resources;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace WorkflowActivities.Workflow
{
	/// <summary>
	/// Serializes the feature view models of the configured device as XML for the CityTouch client
	/// (SerializedViewModels).
	/// </summary>
	public class CityTouchClientSerializeViewmodelsActivity : WorkflowActivityBase<WorkflowStorage>
	{
		public CityTouchClientSerializeViewmodelsActivity(WorkflowStorage workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			try
			{
				var nodes = new SerializedFeatureItemDataXmlExporter().Export(DeviceData.Serialize(null, Storage.FeatureInfos));
				Storage.SerializedViewModels = string.Concat(nodes.Cast<XmlNode>().Select(node => node.OuterXml));
			}
			catch (Exception e)
			{
				InvokeLoggableEvent(e.Message, LoggableEventArgs.Levels.Error);
				Fail(ExitCode.UnexpectedException, ComponentStrings.WorkflowCore_Activity_CityTouchClientSerializeViewmodelsActivity_SerializationError);
				return;
			}

			Succeed();
		}
	}
}
