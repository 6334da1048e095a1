namespace CommLayer
{
    /// <summary>
    /// Command ids sent to a single device: loading DTR with the new short address (in the form
    /// 0AAAAAA1) and storing DTR as the device's short address, the pair the DALI handler's own
    /// short address programming sends (the DTR special command and STORE DTR AS SHORT ADDRESS).
    /// </summary>
    public static class UnicastComm
    {
        public const int DTR = 257;

        public const int ADD_DEVICE_TO_NEW_SHORT_ADDRESS = 0x80;
    }
}
