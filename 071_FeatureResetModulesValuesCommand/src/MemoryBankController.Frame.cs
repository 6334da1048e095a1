partial class MemoryBankController
{
    /// <summary>
    /// Byte positions of the IO module frame, in the order the data handler fills them: the
    /// frame id, the lamp-up time in seconds (most significant byte first) and the reset flag.
    /// </summary>
    internal enum WriteFrameIndex
    {
        ResetId,
        SetLampUpTime3,
        SetLampUpTime2,
        SetLampUpTime1,
        SetLampUpTime0,
        Enabled,
        Size
    }
}
