/*
 * Returns a list of BankEntry records from GetRecords.
 */
using System.Collections.Generic;

internal interface IRecordProvider
{
	List<BankEntry> GetRecords();
}
