using Languages.Resources;
using WorkflowActivities.Storage;

namespace WorkflowActivities.MultiOneBasic
{
	/// <summary>
	/// First step of the Basic and Express workflows; as the system preparation, with their texts.
	/// </summary>
	public class PrepareBasicSystemActivity : PrepareSystemActivity
	{
		public PrepareBasicSystemActivity(StorageBase workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override string DatabaseErrorMessage => MultiOneBasicStrings.PrepareBasicSystemActivity_DatabaseError;
	}
}
