using System.Drawing;
using ActivitiesInterface;

namespace WorkflowActivities
{
	/// <summary>
	/// What the printer activities read from and write to the storage.
	/// </summary>
	public interface IPrinterActivityContent : IActivityContent
	{
		/// <summary>
		/// False when labels are not printed; the printer steps then pass.
		/// </summary>
		bool LabelDataPrinterEnable { get; }

		/// <summary>
		/// The name of the label printer.
		/// </summary>
		string LabelDataPrinter { get; set; }

		/// <summary>
		/// The label of the current device, null until one was generated.
		/// </summary>
		Bitmap LabelImage { get; set; }
	}
}
