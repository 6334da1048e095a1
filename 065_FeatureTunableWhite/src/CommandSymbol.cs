using System;

namespace SymbolTable
{
    /// <summary>
    /// Memory banks of the tunable white settings and the length of their parameter block. No
    /// file holds their numbers, so reading one ends the job with a NotSupportedException naming
    /// it.
    /// </summary>
    internal static class CommandSymbol
    {
        public static ushort PAGE_CONFIGURATION_EEPROM => throw new NotSupportedException("CommandSymbol.PAGE_CONFIGURATION_EEPROM");

        public static ushort PAGE_OEM_SPACE_TWL => throw new NotSupportedException("CommandSymbol.PAGE_OEM_SPACE_TWL");

        public static ushort PAGE_FLEXTUNE => throw new NotSupportedException("CommandSymbol.PAGE_FLEXTUNE");

        public static int TWL_PARAMETERS_READ_LENGTH => throw new NotSupportedException("CommandSymbol.TWL_PARAMETERS_READ_LENGTH");
    }
}
