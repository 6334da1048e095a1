/*
 * Returns a list of AddressEntry items from GetItems.
 */
using System.Collections.Generic;

internal interface IItemProvider
{
	List<AddressEntry> GetItems();
}
