/*
 * Supplies fixed text for one feature. Its identifier and two display names are read from
 * Resources, and every other property returns a string literal equal to its own property name. The
 * class derives from BaseFeatures and implements IFeatures. It holds no fields, so any instance
 * gives the same values and the getters can be read in any order.
 */
namespace Utility
{

    public class RemoteSoftwareUpdateFeature : BaseFeatures, IFeatures
    {
        #region Parameters

        public string FeatureId
        {
            get { return Resources.RemoteSoftwareUpdateFeatureId; }
        }

        public string LongName
        {
            get { return Resources.RemoteSoftwareUpdateFeature_LongName; }
        }

        public string ShortName
        {
            get { return Resources.RemoteSoftwareUpdateFeature_ShortName; }
        }

        /// <summary>
        /// Each literal below is the only source of its text. Renaming a property leaves the
        /// returned string as it is, while editing a literal changes what every caller receives.
        /// </summary>
        public string UpdateParameters
        {
            get { return "UpdateParameters"; }
        }

        /// <summary>
        /// Unlike the neighbouring key properties, this one reads a resource entry instead of a
        /// literal, so its text follows Resources and not this file.
        /// </summary>
        public string VerifySwImageCommand
        {
            get { return Resources.VerifySwImageCommand_ShortName; }
        }
        
        public string StatusRegister
        {
            get { return "StatusRegister"; }
        }

        public string TransferFile
        {
            get { return "TransferFile"; }
        }

        public string TransferPacket
        {
            get { return "TransferPacket"; }
        }

        public string UpdateStatus
        {
            get { return "UpdateStatus"; }
        }

        public string SwitchToNewImage
        {
            get { return "SwitchToNewImage"; }
        }

        public string PacketSize
        {
            get { return "PacketSize"; }
        }

        public string WaitTimeBetweenPackets
        {
            get { return "WaitTimeBetweenPackets"; }
        }

        public string WaitTimeAfterSwitch
        {
            get { return "WaitTimeAfterSwitch"; }
        }

        public string UuType
        {
            get { return "UuType"; }
        }

        public string ProductId
        {
            get { return "ProductId"; }
        }

        public string HwVersion
        {
            get { return "HwVersion"; }
        }

        public string SwVersion
        {
            get { return "SwVersion"; }
        }

        public string Status
        {
            get { return "Status"; }
        }

        public string LastPerformedCommand
        {
            get { return "LastPerformedCommand"; }
        }

        public string FileId
        {
            get { return "FileId"; }
        }

        public string NumberOfPackets
        {
            get { return "NumberOfPackets"; }
        }

        public string PacketId
        {
            get { return "PacketId"; }
        }

        public string Crc
        {
            get { return "Crc"; }
        }

        public string Data
        {
            get { return "Data"; }
        }

        public string FileTransferComplete
        {
            get { return "FileTransferComplete"; }
        }

        public string PacketStatusBytes
        {
            get { return "PacketStatusBytes"; }
        }
        #endregion
    }
}
