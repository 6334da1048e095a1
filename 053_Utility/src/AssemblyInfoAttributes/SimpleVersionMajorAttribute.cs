namespace Utility.AssemblyInfoAttributes
{
	using System;

	/// <summary>
	/// Major part of the simple version.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class SimpleVersionMajorAttribute : Attribute
	{
		public SimpleVersionMajorAttribute(int simpleVersionMajor)
		{
			SimpleVersionMajor = simpleVersionMajor;
		}

		public int SimpleVersionMajor { get; }
	}
}
