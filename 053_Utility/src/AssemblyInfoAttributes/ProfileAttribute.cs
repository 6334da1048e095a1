namespace Utility.AssemblyInfoAttributes
{
	using System;

	/// <summary>
	/// The application profile the entry assembly is built for; it names the application data folder.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class ProfileAttribute : Attribute
	{
		public ProfileAttribute(string profile)
		{
			Profile = profile;
		}

		public string Profile { get; }
	}
}
