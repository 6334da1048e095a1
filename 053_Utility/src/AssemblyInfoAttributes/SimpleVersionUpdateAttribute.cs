namespace Utility.AssemblyInfoAttributes
{
	using System;

	/// <summary>
	/// Update part of the simple version.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class SimpleVersionUpdateAttribute : Attribute
	{
		public SimpleVersionUpdateAttribute(int simpleVersionUpdate)
		{
			SimpleVersionUpdate = simpleVersionUpdate;
		}

		public int SimpleVersionUpdate { get; }
	}
}
