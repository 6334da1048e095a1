/*
 * Static helpers decode energy-meter replies: two lookups turn a signed unit code into a scale
 * factor and a unit prefix, SliceBytes cuts a field out of a memory-bank reply by its absolute
 * address, and ReadEnergyCounter reads that field as an unsigned integer.
 */
using System;
using System.Linq;

internal static class EnergyDataConverter
{
    private const int BYTE_LENGTH = 8;

    public static float GetScaleFactor(sbyte factor)
    {
        // The code is shifted by a fixed offset, and only shifted values 0 to 12 are accepted; any
        // other code throws NotSupportedException.
        switch (factor - ConstantLookup.pp(28))
        {
            case 1:
            case 4:
            case 7:
            case 10:
                return ConstantLookup.wn(0);
            case 2:
            case 5:
            case 8:
            case 11:
                return ConstantLookup.wn(1);
            case 0:
            case 3:
            case 6:
            case 9:
            case 12:
                return ConstantLookup.wn(2);
            default:
                throw new NotSupportedException(string.Format("Unit factor '{0}' not implemented.", factor));
        }
    }

    /// <summary>
    /// Codes fall in groups of three sharing one prefix, the first code alone giving "M".
    /// </summary>
    public static string GetUnitText(sbyte factor)
    {
        switch (factor - ConstantLookup.pp(28))
        {
            case 0:
                return "M";
            case 1:
            case 2:
            case 3:
                return "k";
            case 4:
            case 5:
            case 6:
                return string.Empty;
            case 7:
            case 8:
            case 9:
                return "m";
            case 10:
            case 11:
            case 12:
                return "µ";
            default:
                throw new NotSupportedException(string.Format("Unit factor '{0}' not implemented.", factor));
        }
    }

    public static byte[] SliceBytes(this byte[] message, int address, int length, byte startAddress)
    {
        // Address is absolute in the memory bank, so subtracting the block's start gives the list
        // index: address 10 with start 4 reads from index 6. A range past the end makes GetRange
        // throw.
        return message.ToList().GetRange(address - startAddress, length).ToArray();
    }

    public static ulong ReadEnergyCounter(this byte[] energyCounters)
    {
        // Leading zeros pad the field to eight bytes, so it is read as big-endian: {0x01, 0x02}
        // becomes 0x0102 = 258. An input longer than eight bytes gives a negative array size and
        // throws.
        var extendBy = new byte[BYTE_LENGTH - energyCounters.Length];
        var energyConsumed = energyCounters.ToList();
        energyConsumed.InsertRange(0, extendBy);
        if (BitConverter.IsLittleEndian)
        {
            energyConsumed.Reverse();
        }
        energyCounters = energyConsumed.ToArray();
        var value = BitConverter.ToUInt64(energyCounters, 0);
        return value;
    }
}
