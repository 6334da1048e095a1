using System;
using ActivitiesInterface;
using Languages.Resources;
using PrinterModule;

namespace WorkflowActivities
{
	/// <summary>
	/// Checks that the label printer is installed before a label is printed on it. Passes when labels
	/// are not printed.
	/// </summary>
	public class ValidateDirectPrinterActivity : WorkflowActivityBase<IPrinterActivityContent>
	{
		public ValidateDirectPrinterActivity(IPrinterActivityContent workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			if (!Storage.LabelDataPrinterEnable)
			{
				Succeed();
				return;
			}

			bool installed;
			try
			{
				installed = PrinterUtility.AllInstalledPrinters().Contains(Storage.LabelDataPrinter);
			}
			catch (Exception e)
			{
				InvokeLoggableEvent(e.Message, LoggableEventArgs.Levels.Error);
				installed = false;
			}

			if (!installed)
			{
				Fail(ExitCode.Failure, ComponentStrings.ValidateDirectPrinterActivity_PrinterIsNoLongerConnected);
				return;
			}

			Succeed();
		}
	}
}
