namespace NetworkLayout
{
    /// <summary>
    /// Converts between the program's memory bank numbers and those a device with sub memory banks
    /// is addressed with. A number holds the DALI bank in its high byte and the sub-bank in its low
    /// byte. A device with sub memory banks holds the program's bank N (sub-bank 0) as sub-bank N of
    /// bank 100, e.g. 0x3200 as 0x6432; bank 0 stays where DALI puts it.
    /// </summary>
    public static class MemoryBankConverter
    {
        private const int SubMemoryBankHost = 0x64;

        /// <summary>
        /// toDevice converts a program number to the device's, otherwise a device number back. Devices
        /// without sub memory banks use the program's numbers.
        /// </summary>
        public static ushort ConvertMemorybankNumber(ushort memoryBank, bool toDevice, bool supportsSubMemoryBanks)
        {
            if (!supportsSubMemoryBanks)
            {
                return memoryBank;
            }

            var bank = memoryBank >> 8;
            var subBank = memoryBank & 0xFF;
            if (toDevice)
            {
                return subBank == 0 && bank != 0 && bank != SubMemoryBankHost ? (ushort)(SubMemoryBankHost << 8 | bank) : memoryBank;
            }

            return bank == SubMemoryBankHost && subBank != 0 ? (ushort)(subBank << 8) : memoryBank;
        }
    }
}
