using System;
using System.Collections.Generic;

/// <summary>
/// The countries a schedule can be set up for, sorted by name. No file of this part holds the list,
/// so asking for it throws, naming it.
/// </summary>
internal static class CountryCatalog
{
	internal static List<Country> GetCountrySortedList()
	{
		throw new NotSupportedException("CountryCatalog.GetCountrySortedList");
	}

	internal class Country
	{
		internal string Name { get; set; }

		internal int Id { get; set; }
	}
}
