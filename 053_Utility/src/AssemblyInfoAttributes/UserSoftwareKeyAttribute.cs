namespace Utility.AssemblyInfoAttributes
{
	using System;

	/// <summary>
	/// Whether the entry assembly asks for a user software key.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class UserSoftwareKeyAttribute : Attribute
	{
		public UserSoftwareKeyAttribute(bool userSoftwareKey)
		{
			UserSoftwareKey = userSoftwareKey;
		}

		public bool UserSoftwareKey { get; }
	}
}
