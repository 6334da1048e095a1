using System;
using CommLayer.InterfaceProxy;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Generic
{
	/// <summary>
	/// Reads the properties of the identified device's node (identifier, firmware and hardware
	/// versions) where its channel can read them; the later steps and the logs use them.
	/// </summary>
	public class GetDevicePropertiesActivity : WorkflowActivityBase<StorageBase>
	{
		private NodePropertiesProxy _proxy;

		public GetDevicePropertiesActivity(StorageBase workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			_proxy = new NodePropertiesProxy(Storage.CommunicationManager);
			if (!_proxy.SupportsPropertyReading(Storage.ReadDevice.Node))
			{
				Succeed();
				return;
			}

			_proxy.NodePropertiesChanged += OnNodePropertiesChanged;
			_proxy.ReadNodeProperties(Storage.ReadDevice.Node);
		}

		private void OnNodePropertiesChanged(object sender, EventArgs e)
		{
			_proxy.NodePropertiesChanged -= OnNodePropertiesChanged;
			Succeed();
		}
	}
}
