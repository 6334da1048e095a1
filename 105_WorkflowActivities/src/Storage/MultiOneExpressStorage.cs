using System.Drawing;
using FeaturesHandler.Activity;

namespace WorkflowActivities.Storage
{
	/// <summary>
	/// The storage of the MultiOne Express workflows: as Basic, plus the 1-10 V minimum dim level and
	/// a printed label for each device.
	/// </summary>
	public class MultiOneExpressStorage : StorageBase, IPrinterActivityContent, IInitializeFeaturesToWriteActivityContent,
		ICreateAocFeatureActivityContent, ICreateMinDimLevel1To10VFeatureActivityContent, IReadAocValueActivityContent,
		IReadMinDimLevel1To10VActivityContent, IDetermineFeaturesToReadActivityContent
	{
		/// <summary>
		/// The output current and the 1-10 V minimum dim level the operator wants written.
		/// </summary>
		public int? AocValueToWrite { get; set; }

		public int? LightLevelToWrite { get; set; }

		/// <summary>
		/// Express always prints a label.
		/// </summary>
		public bool LabelDataPrinterEnable => true;

		public string LabelDataPrinter { get; set; }

		public Bitmap LabelImage { get; set; }

		/// <summary>
		/// Which of the two values the read workflow reads, as the device's features decide.
		/// </summary>
		public bool ShouldReadAocValue { get; set; }

		public bool ShouldReadMinDimLevel1To10V { get; set; }

		/// <summary>
		/// The output current read from the device.
		/// </summary>
		public int ReadAocValue { get; set; }

		/// <summary>
		/// The 1-10 V minimum dim level read from the device; null when it was not read.
		/// </summary>
		public int? ReadLightLevel { get; set; }
	}
}
