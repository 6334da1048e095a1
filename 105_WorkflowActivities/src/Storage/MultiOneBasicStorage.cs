using FeaturesHandler.Activity;

namespace WorkflowActivities.Storage
{
	/// <summary>
	/// The storage of the MultiOne Basic workflows (prepare and choose, write the output current,
	/// read it).
	/// </summary>
	public class MultiOneBasicStorage : StorageBase, IInitializeFeaturesToWriteActivityContent, ICreateAocFeatureActivityContent,
		IReadAocValueActivityContent
	{
		/// <summary>
		/// The output current the operator wants written.
		/// </summary>
		public int? AocValueToWrite { get; set; }

		public int? LightLevelToWrite { get; set; }

		/// <summary>
		/// Set by the read workflow when it is built: whether the Basic application reads the
		/// output current.
		/// </summary>
		public bool ReadAocValue { get; set; }

		/// <summary>
		/// The Basic read workflow always reads the output current.
		/// </summary>
		public bool ShouldReadAocValue => true;

		/// <summary>
		/// The output current read from the device.
		/// </summary>
		public int AocValue { get; set; }

		int IReadAocValueActivityContent.ReadAocValue
		{
			get => AocValue;
			set => AocValue = value;
		}
	}
}
