namespace Utility.AssemblyInfoAttributes
{
	using System;

	/// <summary>
	/// Whether the entry assembly is the updater.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class UpdaterAttribute : Attribute
	{
		public UpdaterAttribute(bool updater)
		{
			Updater = updater;
		}

		public bool Updater { get; }
	}
}
