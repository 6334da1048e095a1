/*
 * Replaces the list building step, so GetRecords returns null instead.
 */
using System.Collections.Generic;

internal class NullPropertyBuilder : DerivedPropertyBuilder
{
    protected override List<BankEntry> BuildPropertyList()
    {
        return null;
    }
}
