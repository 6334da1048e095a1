using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using Languages;
using Utility;
using FileHandler;

namespace FeatureDiagnostics
{
    public class DiagnosticsLedSubset4ScriptV1 : DiagnosticsScript
    {

        /// <summary>
        /// Memory bank holding the diagnostics data; it is the only bank this script reports
        /// through UsedMemoryBanks.
        /// </summary>
        private const ushort DIAGNOSTICS_MB = 10496;

        /// <summary>
        /// Offset inside the diagnostics bank where the fault code history starts.
        /// </summary>
        private const byte HISTOGRAM_FAULT_CODES_ADDR = 4;

        /// <summary>
        /// A count of zero means the fault code was never recorded, so no entry is added for it.
        /// </summary>
        private const byte FEATURE_NOT_AVAILABLE = 0;

        public DiagnosticsLedSubset4ScriptV1(ICommunicationManager commManager) : base(commManager) { }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { DIAGNOSTICS_MB };
        }

        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            QueueAction(() => ReadHistoryFaultCodesValues(node),
                FeatureSet.DiagnosticsLed.Values, ReadWriteStatus.Mandatory, node);
        }

        protected void ReadHistoryFaultCodesValues(NetworkNode node)
        {
            ReadMemoryBank(DIAGNOSTICS_MB, HISTOGRAM_FAULT_CODES_ADDR, (byte)CommandCode.ReadDoubleArray, HandleHistoryFaultCodes, node);
        }

        /// <summary>
        /// An empty reply adds no entries.
        /// </summary>
        protected void HandleHistoryFaultCodes(CommLayerInterface.CommunicationMessage message)
        {
            // Counts every byte of the reply, recorded or not, so a code keeps its number even
            // when earlier codes were never recorded.
            int nbReadCounter = 1;

            // variable containing reply from the node
            byte[] dataReceived = message.Data;

            // indexer incremented by 1
            for (int i = 0; i < dataReceived.Length; i += 1)
            {
                // reading nb of times a history fault code was read
                byte nbTimes = dataReceived[i];

                // only display and send to DALI tool if this fault code was recorded
                if (nbTimes != FEATURE_NOT_AVAILABLE)
                {
                    SingleDiagnosticsValue value = new SingleDiagnosticsValue();
                    value.DisplayName = DiagnosticsTextResource.HistoryFaultCode;
                    // Fault code numbers are 1-based positions in the reply: the byte at index i
                    // belongs to fault code i + 1, so skipped zero entries must still advance the
                    // counter.
                    value.DisplayNameExt = nbReadCounter;
                    value.DriverValue = nbTimes;
                    SingleDiagnosticsValues.Add(value);
                }

                // nb fault counter starts at 1 and goes up to n
                nbReadCounter++;
            }
        }
    }
}
