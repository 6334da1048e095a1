namespace DatabaseHandler
{
    /// <summary>
    /// Device information read from the device database; the fields stay null when the device is not found.
    /// </summary>
    public class DatabaseDeviceInfo
    {
        public string Name { get; set; }

        public string Protocol { get; set; }

        public string Version { get; set; }

        public string TwelveNc { get; set; }
    }
}
