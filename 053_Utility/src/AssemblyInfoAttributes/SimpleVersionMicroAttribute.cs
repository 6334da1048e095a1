namespace Utility.AssemblyInfoAttributes
{
	using System;

	/// <summary>
	/// Micro part of the simple version.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class SimpleVersionMicroAttribute : Attribute
	{
		public SimpleVersionMicroAttribute(int simpleVersionMicro)
		{
			SimpleVersionMicro = simpleVersionMicro;
		}

		public int SimpleVersionMicro { get; }
	}
}
