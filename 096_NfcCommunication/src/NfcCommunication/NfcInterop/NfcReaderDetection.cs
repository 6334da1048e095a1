using System.Collections.Generic;
using System.Linq;

namespace NfcCommunication.NfcInterop
{
    /// <summary>
    /// Lists the readers the native library finds.
    /// </summary>
    internal static class NfcReaderDetection
    {
        /// <summary>
        /// With useSupportedReadersOnly, only serial (CR95HF) readers and the supported USB reader
        /// models are listed.
        /// </summary>
        internal static List<NfcReader> GetConnectedReaders(bool useSupportedReadersOnly)
        {
            var supportedNames = new[]
            {
                NfcMessageStrings.ZentevikLCN9610HardwareName,
                NfcMessageStrings.ZentevikLCN9620HardwareName,
                NfcMessageStrings.ZentevikLCN9630HardwareName
            };

            return NfcNativeApi.GetReaders()
                .Select(r => new NfcReader
                {
                    UniqueId = r.Id,
                    ReaderName = r.Name,
                    Type = r.IsRs232 ? NfcReader.ReaderType.Rs232Reader : NfcReader.ReaderType.UsbHidReader
                })
                .Where(r => !useSupportedReadersOnly || r.Type == NfcReader.ReaderType.Rs232Reader || supportedNames.Contains(r.ReaderName))
                .ToList();
        }
    }
}
