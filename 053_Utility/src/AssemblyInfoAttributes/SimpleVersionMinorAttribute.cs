namespace Utility.AssemblyInfoAttributes
{
	using System;

	/// <summary>
	/// Minor part of the simple version.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class SimpleVersionMinorAttribute : Attribute
	{
		public SimpleVersionMinorAttribute(int simpleVersionMinor)
		{
			SimpleVersionMinor = simpleVersionMinor;
		}

		public int SimpleVersionMinor { get; }
	}
}
