using IOLab.Dali;
using NetworkLayout;

namespace DaliCommunicationModule
{
    /// <summary>
    /// Maps the answers of the interface library and of the devices to the program's types.
    /// </summary>
    internal static class MemoryBankTypeMapper
    {
        /// <summary>
        /// The result of one command of the interface library as a communication result.
        /// </summary>
        internal static CommunicationResult QueryResultConvert(DaliResults result)
        {
            switch (result)
            {
                case DaliResults.Ok:
                    return CommunicationResult.Success;
                case DaliResults.NoDataAvail:
                    return CommunicationResult.NoDataAvail;
                case DaliResults.Collision:
                    return CommunicationResult.Collision;
                default:
                    return CommunicationResult.TIMEOUT;
            }
        }

        /// <summary>
        /// Devices of DALI version 2 (IEC 62386) have the standard DALI memory banks; older devices
        /// the classic information bank.
        /// </summary>
        internal static MemorybankType MapMemorybankType(this int? supportedDaliVersionMajor)
        {
            return supportedDaliVersionMajor >= 2 ? MemorybankType.DALI : MemorybankType.MB_INFO;
        }
    }
}
