using System;
using ActivitiesInterface;
using Languages.Resources;
using PrinterModule;

namespace WorkflowActivities
{
	/// <summary>
	/// Takes the system's default printer as the label printer.
	/// </summary>
	public class SelectDefaultPrinterActivity : WorkflowActivityBase<IPrinterActivityContent>
	{
		public SelectDefaultPrinterActivity(IPrinterActivityContent workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			string printer;
			try
			{
				printer = PrinterUtility.DefaultPrinterName();
			}
			catch (Exception e)
			{
				InvokeLoggableEvent(e.Message, LoggableEventArgs.Levels.Error);
				printer = null;
			}

			if (string.IsNullOrEmpty(printer))
			{
				Fail(ExitCode.Failure, MultiOneExpressStrings.SelectDefaultPrinterActivity_NoDefaultPrinter);
				return;
			}

			Storage.LabelDataPrinter = printer;
			Succeed();
		}
	}
}
