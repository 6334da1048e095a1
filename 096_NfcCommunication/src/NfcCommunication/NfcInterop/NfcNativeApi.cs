using System.Text;
using NfcReaderNative;

namespace NfcCommunication.NfcInterop
{
    /// <summary>
    /// Wrapper of the NFC reader's native library: one call per library function. The member names
    /// are the ones NfcReaderSession calls. The library is the stand-in in stubs/NfcReaderNative,
    /// called directly.
    /// </summary>
    internal static class NfcNativeApi
    {
        /// <summary>Opens the selected reader; gives its status code.</summary>
        internal static int Connect()
        {
            return NativeReader.Connect();
        }

        /// <summary>The number of blocks of the tag in the field, 0 when there is none.</summary>
        internal static int ix()
        {
            return NativeReader.GetTagBlockCount();
        }

        /// <summary>1 while the selected reader is connected, else 0.</summary>
        internal static int IsOpen()
        {
            return NativeReader.IsOpen();
        }

        /// <summary>1 while the selected reader is plugged in, else 0.</summary>
        internal static int IsReaderPresent()
        {
            return NativeReader.IsReaderPresent();
        }

        /// <summary>Writes the UID of the tag in the field; gives its length, 0 when no tag answers.</summary>
        internal static byte ReadUid(StringBuilder uid)
        {
            return NativeReader.ReadUid(uid);
        }

        /// <summary>Writes the reader's product name.</summary>
        internal static void GetProductName(StringBuilder productName)
        {
            NativeReader.GetProductName(productName);
        }

        /// <summary>Writes the reader's firmware version.</summary>
        internal static void GetFirmwareVersion(StringBuilder version)
        {
            NativeReader.GetFirmwareVersion(version);
        }

        /// <summary>Writes the reader's hardware identification.</summary>
        internal static void ix(StringBuilder hardwareIdentification)
        {
            NativeReader.GetHardwareId(hardwareIdentification);
        }

        internal static void GetHardwareVersion(out byte hardwareVersion)
        {
            NativeReader.GetHardwareVersion(out hardwareVersion);
        }

        /// <summary>The status code of the last call.</summary>
        internal static int GetLastResult()
        {
            return NativeReader.GetLastResult();
        }

        /// <summary>Writes one block, given as hex; gives the status code.</summary>
        internal static int WriteBlock(int block, string hex)
        {
            return NativeReader.WriteBlock(block, hex);
        }

        /// <summary>Reads one block as hex; gives the status code.</summary>
        internal static int ReadBlock(int block, StringBuilder hex)
        {
            return NativeReader.ReadBlock(block, hex);
        }

        /// <summary>Selects the reader with this unique id and name; gives the status code.</summary>
        internal static int SelectReader(string uniqueId, string readerName)
        {
            return NativeReader.SelectReader(uniqueId, readerName);
        }

        /// <summary>Sets the ODM id (the tag's configuration subversion).</summary>
        internal static void SetOdmId(int odmId)
        {
            NativeReader.SetOdmId(odmId);
        }

        /// <summary>Closes the connection to the selected reader.</summary>
        internal static void Release()
        {
            NativeReader.Release();
        }

        /// <summary>The readers the library finds.</summary>
        internal static ReaderDescription[] GetReaders()
        {
            return NativeReader.ListReaders();
        }
    }
}
