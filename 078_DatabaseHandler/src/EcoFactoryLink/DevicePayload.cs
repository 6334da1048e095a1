/*
 * Plain data holder for firmware major and minor version, SvnRevision, a device type id and an
 * associated fixture id.
 */
namespace DatabaseHandler.EcoFactoryLink
{
    public class DevicePayload
    {
        #region Data

        public int FirmwareMajorVersion { get; set; }

        public int FirmwareMinorVersion { get; set; }

        public int SvnRevision { get; set; }

        public string DeviceTypeId { get; set; }

        public string AssociatedFixtureId { get; set; }

        #endregion
    }
}
