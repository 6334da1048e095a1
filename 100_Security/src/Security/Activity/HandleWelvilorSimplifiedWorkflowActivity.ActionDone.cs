using FeatureGenerics;

namespace Security.Activity
{
	public partial class HandleWelvilorSimplifiedWorkflowActivity
	{
		/// <summary>
		/// The WELVILOR data has been read; the handler detaches its events and the step succeeds.
		/// </summary>
		private void _masterFeatureHandler_ActionDone(object sender, MasterFeatureHandlerResultEventArgs e)
		{
			_masterFeatureHandler.ActionDone -= _masterFeatureHandler_ActionDone;
			_masterFeatureHandler.RemoveDataHandlerFacadeEvents(_welvilorFeatureInfo, null, null);
			InvokeDone(new ActivitiesInterface.SuccessPurpose());
		}
	}
}
