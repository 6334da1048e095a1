namespace WorkflowActivities.Storage
{
	/// <summary>
	/// The storage of the MultiOne Basic workflows (prepare and choose, write the output current,
	/// read it).
	/// </summary>
	public class MultiOneBasicStorage : StorageBase
	{
		/// <summary>
		/// Set by the read workflow when it is built: whether the Basic application reads the
		/// output current.
		/// </summary>
		public bool ReadAocValue { get; set; }
	}
}
