using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

namespace FeatureDiagnostics.DiiA
{
    /// <summary>
    /// The Script of the DiiA Luminaire Maintenance Feature.
    /// </summary>
    internal class LuminaireMemoryBankHandler : LuminaireDataScript
    {
        #region Constants

        private const UInt16 FEATURE_MB = 0xCF00;

        /// <summary>
        /// The four feature bytes start at this address in the bank.
        /// </summary>
        private const byte FIRST_ADDRESS = 0x04;
        private const int NUMBER_OF_BYTES = 0x04;

        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of <see cref="LuminaireMemoryBankHandler"/>.
        /// </summary>
        /// <param name="commManager">Instance of the communication manager needed by the script.</param>
        public LuminaireMemoryBankHandler(ICommunicationManager commManager) : base(commManager)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Constructs an <see cref="UInt16"/>-List of all MB's used in this feature
        /// </summary>
        /// <returns>
        /// An <see cref="UInt16"/>-List of all used MB's in this feature
        /// </returns>
        public override List<UInt16> UsedMemoryBanks()
        {
            return new List<UInt16>()
            {
                FEATURE_MB
            };
        }

        protected override void ReadNode(NetworkNode node)
        {
            // FIRST_ADDRESS is passed as both arguments here.
            base.ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, FIRST_ADDRESS, ProcessReadData, node);
        }
        protected override void WriteNode(byte[] values, NetworkNode node)
        {
            // The bank is unlocked for the write and locked again right after, so the write must
            // stay between these two calls.
            UnlockMemoryBank(FEATURE_MB, node);

            WriteMemoryBank(FEATURE_MB, FIRST_ADDRESS, values, node);

            LockMemoryBank(FEATURE_MB, node);
        }

        protected override void ProcessReadData(CommunicationMessage message)
        {
            DataRowCollection rows;
            object[] items;
            
            rows = FeatureData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLifeOfLuminaire].Rows;
            items = new object[1];
            // Byte 0 holds the rated median useful life, stored as a byte.
            items[0] = message.Data[0];
            rows.Add(items);

            rows = FeatureData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.RatedMedianUsefulLightSourceStarts].Rows;
            items = new object[1];
            // Byte 2 is the high byte and byte 3 the low byte, which mirrors how
            // WriteConfiguration sends them. For example, 0x03 and 0xE8 give 1000. The result is
            // an int, not a ushort.
            items[0] = message.Data[2] << 8 | message.Data[3];
            rows.Add(items);

            rows = FeatureData[FeatureSet.DiiADiagnosticsLuminaireMaintenance.InternalControlGearReferenceTemperature].Rows;
            items = new object[1];
            // This is the raw byte with the offset still applied; the data handler subtracts 60
            // later.
            items[0] = message.Data[1];
            rows.Add(items);
        }
#endregion

    }
}
