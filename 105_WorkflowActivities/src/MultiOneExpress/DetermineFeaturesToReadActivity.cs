using FeaturesHandler.Activity;
using Utility;

namespace WorkflowActivities.MultiOneExpress
{
	/// <summary>
	/// Decides from the identified device's features which of the output current and the 1-10 V
	/// minimum dim level the read workflow reads.
	/// </summary>
	public class DetermineFeaturesToReadActivity : WorkflowActivityBase<IDetermineFeaturesToReadActivityContent>
	{
		public DetermineFeaturesToReadActivity(IDetermineFeaturesToReadActivityContent workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			Storage.ShouldReadAocValue = Storage.ReadDevice.HasFeature(FeatureSet.Aoc.FeatureId);
			Storage.ShouldReadMinDimLevel1To10V = Storage.ReadDevice.HasFeature(FeatureSet.MinDimLevelOneToTenVolt.FeatureId);
			Succeed();
		}
	}
}
