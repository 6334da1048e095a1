namespace Utility.AssemblyInfoAttributes
{
	using System;

	/// <summary>
	/// Whether the entry assembly stops working after its trial period.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class TimeBombAttribute : Attribute
	{
		public TimeBombAttribute(bool timeBomb)
		{
			TimeBomb = timeBomb;
		}

		public bool TimeBomb { get; }
	}
}
