/*
 * Reads an NFC device's identification bank and stores its name, software version and device type
 * on the given DeviceNode. ReadDeviceDetails rejects nodes that are not NFC. It then reads the
 * bank's version pair from the device and keeps it in two fields; the database looks up each
 * parameter's offset and length by that pair. The three private readers then run in order: name,
 * version, type. Each reader skips a parameter the database has no location for, and stops on a
 * failed read.
 */
using System;
using System.Text;
using DatabaseHandler;
using NetworkLayout;
using ParameterValues = DatabaseHandler.MemoryBanksDatabaseHandler.ParameterValues;

namespace NfcCommunication
{
    internal class DeviceInfoLoader : IProductIdentificationReader
    {
        private const UInt16 NFC_IDENTIFICATION = 0x6437;
        private const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION = 0x01;
        private const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION = 0x38;
        private readonly IMemoryBanksDatabaseHandler _memoryBanksDatabaseHandler;
        private readonly INfcMemoryManager _memoryManager;
        /// <summary>
        /// Written by ReadDeviceDetails and read by every private reader, so the readers are only
        /// meaningful after that method has set this pair in the same call.
        /// </summary>
        private byte _nfcIdentificationMajorVersion;
        private byte _nfcIdentificationMinorVersion;

        internal DeviceInfoLoader(IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler, INfcMemoryManager memoryManager)
        {
            _memoryBanksDatabaseHandler = memoryBanksDatabaseHandler;
            _memoryManager = memoryManager;
        }

        public void ReadDeviceDetails(DeviceNode device)
        {
            if (device.Type != ProtocolType.Nfc)
            {
                throw new ArgumentException(Strings.LocalizedText13);
            }

            // Fills both version fields directly from the device's bank header.
            _memoryManager.GetMemoryBankVersions(device, NFC_IDENTIFICATION, out _nfcIdentificationMajorVersion, out _nfcIdentificationMinorVersion);

            // An unsupported pair is replaced by the initial version constants, so the parameter
            // lookups below do not query the database with a pair it rejected.
            if (!_memoryBanksDatabaseHandler.CheckIfMemoryBankIsSupported(NFC_IDENTIFICATION, _nfcIdentificationMajorVersion, _nfcIdentificationMinorVersion))
            {
                _nfcIdentificationMajorVersion = MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION;
                _nfcIdentificationMinorVersion = MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION;
            }

            ReadName(device);
            ReadVersion(device);
            ReadDeviceType(device);
        }

        private static DeviceType TransformTypeData(byte typeData)
        {
            // The subtraction is done in int, so low bytes go negative rather than wrapping. Bytes
            // 0x02 to 0x05 hit the first four cases: for example, 0x03 minus 2 gives 1, which is
            // FlameIonSensor, and 0x04 gives Invalid.
            switch (typeData - 0x02)
            {
                case 0x00:
                    return DeviceType.TransformableInverted;
                case 0x01:
                    return DeviceType.FlameIonSensor;
                case 0x02:
                    return DeviceType.Invalid;
                case 0x03:
                    return DeviceType.FactorySetting;
                default:
                    // Bytes outside 0x02 to 0x05 land here. So 0x00 is All, 0x01 is Flame, and
                    // anything else, such as 0x06 or 0xFF, is Invalid.
                    switch (typeData)
                    {
                        case 0x00:
                            return DeviceType.All;
                        case 0x01:
                            return DeviceType.Flame;
                        default:
                            return DeviceType.Invalid;
                    }
            }
        }

        private void ReadName(DeviceNode device)
        {
            ParameterValues memLocation = _memoryBanksDatabaseHandler.GetParameterValues(NFC_IDENTIFICATION, _nfcIdentificationMajorVersion, _nfcIdentificationMinorVersion, "NfcNameMemoryLocation");

            if (memLocation == null)
            {
                return;
            }

            // Offset and length come from the database as values that Convert.ToByte narrows, so a
            // value above 255 throws OverflowException.
            CommunicationResult rc = _memoryManager.ReadMemoryBank(device, NFC_IDENTIFICATION, Convert.ToByte(memLocation.Offset), Convert.ToByte(memLocation.BytesToRead));

            if (rc.Result != ResultValue.Failed)
            {
                // Decodes with the platform default encoding and removes NUL padding, so "Abc\0\0"
                // becomes "Abc". On a failed read, Name and NameRead are left as they were.
                device.Name = Encoding.Default.GetString(rc.Data).Replace("\0", string.Empty);
                device.NameRead = true;
            }
        }

        private void ReadDeviceType(DeviceNode device)
        {
            ParameterValues deviceTypeMemLocation = _memoryBanksDatabaseHandler.GetParameterValues(NFC_IDENTIFICATION, _nfcIdentificationMajorVersion, _nfcIdentificationMinorVersion, "DeviceTypeMemoryLocation");

            if (deviceTypeMemLocation == null)
            {
                return;
            }

            CommunicationResult rc = _memoryManager.ReadMemoryBank(device, NFC_IDENTIFICATION, Convert.ToByte(deviceTypeMemLocation.Offset), Convert.ToByte(deviceTypeMemLocation.BytesToRead));

            if (rc.Result == ResultValue.Failed)
            {
                return;
            }
            
            // Only the first byte of the read data decides the type. The result is stored both in
            // the node's DeviceType collection and in its NFC node info.
            DeviceType deviceType = TransformTypeData(rc.Data[0]);
            device.DeviceType.Add(deviceType);
            (device.NodeInfo as NfcNodeInfo).DeviceType = deviceType;
        }

        private void ReadVersion(DeviceNode device)
        {
            byte majorVersion = 0;
            byte minorVersion = 0;
            // Marks a parameter the database has no location for. A failed device read instead
            // returns early, leaving Version and VersionRead unchanged.
            bool versionFailed = false;
            ParameterValues versionMammMemLocation = _memoryBanksDatabaseHandler.GetParameterValues(NFC_IDENTIFICATION, _nfcIdentificationMajorVersion, _nfcIdentificationMinorVersion, "ImageSwVersionMammMemLocation");

            if (versionMammMemLocation != null)
            {
                CommunicationResult rc = _memoryManager.ReadMemoryBank(device, NFC_IDENTIFICATION, Convert.ToByte(versionMammMemLocation.Offset), Convert.ToByte(versionMammMemLocation.BytesToRead));

                if (rc.Result == ResultValue.Failed)
                {
                    return;
                }

                // The first byte of this parameter becomes the major part of the version string.
                majorVersion = rc.Data[0];
            }
            else
            {
                versionFailed = true;
            }

            ParameterValues versionMammCompatibilityMemLocation = _memoryBanksDatabaseHandler.GetParameterValues(NFC_IDENTIFICATION, _nfcIdentificationMajorVersion, _nfcIdentificationMinorVersion, "ImageSwVersionMammCompatibilityMemLocation");

            if (versionMammCompatibilityMemLocation != null)
            {
                CommunicationResult rc = _memoryManager.ReadMemoryBank(device, NFC_IDENTIFICATION, Convert.ToByte(versionMammCompatibilityMemLocation.Offset), Convert.ToByte(versionMammCompatibilityMemLocation.BytesToRead));

                if (rc.Result == ResultValue.Failed)
                {
                    return;
                }
                
                // The first byte of the compatibility parameter becomes the minor part.
                minorVersion = rc.Data[0];
            }
            else
            {
                versionFailed = true;
            }

            // If either location was missing, the version becomes "?.?". Otherwise bytes 2 and 7
            // give "2.7". VersionRead is set in both cases.
            device.Version = versionFailed ? "?.?" : String.Format("{0}.{1}", majorVersion, minorVersion);
            device.VersionRead = true;
        }
    }
}
