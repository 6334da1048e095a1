using System;

namespace ComponentParameters
{
    /// <summary>
    /// The IO module area of the DP15 memory bank. The bank and its start address are numbers no
    /// file holds, so they throw; the frame read there is the one the data handler writes.
    /// </summary>
    internal static class DP15_Parameters
    {
        public static ushort Bank_Num => throw new NotSupportedException("DP15_Parameters.Bank_Num");

        public static byte Addr_IO_MODULE_BASE => throw new NotSupportedException("DP15_Parameters.Addr_IO_MODULE_BASE");

        public static byte Count_IO_MODULE => (byte)MemoryBankController.WriteFrameIndex.Size;

        /// <summary>
        /// Positions of the lamp-up time bytes, most significant first.
        /// </summary>
        public static readonly int[] ReadCommandAddressArray =
        {
            (int)MemoryBankController.WriteFrameIndex.SetLampUpTime3,
            (int)MemoryBankController.WriteFrameIndex.SetLampUpTime2,
            (int)MemoryBankController.WriteFrameIndex.SetLampUpTime1,
            (int)MemoryBankController.WriteFrameIndex.SetLampUpTime0
        };

        public static int ReadCommandValue => (int)MemoryBankController.WriteFrameIndex.Enabled;
    }
}
