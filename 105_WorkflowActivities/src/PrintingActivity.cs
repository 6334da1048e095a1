using System;
using ActivitiesInterface;
using Languages.Resources;
using PrinterModule;

namespace WorkflowActivities
{
	/// <summary>
	/// Prints the device's label on the label printer. Passes when labels are not printed or none
	/// was generated.
	/// </summary>
	public class PrintingActivity : WorkflowActivityBase<IPrinterActivityContent>
	{
		public PrintingActivity(IPrinterActivityContent workflowStorage, bool waitForUserInput) : base(workflowStorage, waitForUserInput)
		{
		}

		protected override void RunActivity()
		{
			if (!Storage.LabelDataPrinterEnable || Storage.LabelImage == null)
			{
				Succeed();
				return;
			}

			try
			{
				IPrinter printer = PrinterFactory.CreatePrinter(Storage.LabelDataPrinter, PrinterUtility.GetPrinterType(Storage.LabelDataPrinter));
				printer.PrintCommandIssued += OnPrintCommandIssued;
				printer.Print(Storage.LabelImage);
			}
			catch (Exception e)
			{
				InvokeLoggableEvent(e.Message, LoggableEventArgs.Levels.Error);
				Fail(ExitCode.Failure, ComponentStrings.PrintingActivity_PrintingErrorOccurred);
			}
		}

		/// <summary>
		/// The printer answers once per print; only a queue without problem counts as printed.
		/// </summary>
		private void OnPrintCommandIssued(object sender, PrinterEventArgs e)
		{
			((IPrinter)sender).PrintCommandIssued -= OnPrintCommandIssued;
			if (e.ExitCode == PrintExitCode.None)
			{
				Succeed();
				return;
			}

			InvokeLoggableEvent(e.ToStringCustom(), LoggableEventArgs.Levels.Error);
			Fail(ExitCode.Failure, ComponentStrings.PrintingActivity_PrintingErrorOccurred);
		}
	}
}
