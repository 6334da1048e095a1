/*
 * Reads and writes the settings of three motors kept in one memory bank of a node. A read fetches
 * 30 bytes from address 4, and the reply handler turns each 10-byte block into one row of the
 * values table set up by the base class. A write unlocks the bank, writes the given bytes from
 * address 4, then locks it again.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureMotorControl
{
    public class MotorControlScriptV1 : MotorControlScript
    {
        private const ushort FEATURE_MB = 0xC703;
        /// <summary>
        /// Each motor's block is 10 bytes, so three motors span the 30 addresses read from the
        /// start address.
        /// </summary>
        private const int BYTES_PER_MOTOR = 10;
        private const int TOTAL_MOTORS = 3;
        private const byte START_ADDR = 4;
        private const byte TOTAL_ADDR = 0x1E;               //30 addreses, 3 * 10 = 30

        /// <summary>
        /// Byte offsets inside one motor's block: the range and step fields are two bytes with the
        /// high byte first, and the speed fields are one byte each.
        /// </summary>
        private const int ENABLE_POS = 0;
        private const int MIN_RANGE_POS = 1;
        private const int MAX_RANGE_POS = 3;
        private const int STEPS_POS = 5;
        private const int MIN_SPEED_POS = 7;
        private const int MAX_SPEED_POS = 8;
        private const int CUR_SPEED_POS = 9;

        /// <summary>
        /// For example, stored bytes 0x7D,0x64 give 0x7D64 (32100), which minus 0x7D00 (32000)
        /// decodes as 100.
        /// </summary>
        private const int RANGE_OFFSET = 0x7D00;
        private const int FIRST_BYTE_SHIFT = 0x08;

        #region Memory Banks

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { FEATURE_MB };
        }

        #endregion

        #region Constructor

        public MotorControlScriptV1(ICommunicationManager commManager)
            : base(commManager)
        {
           
        }

        #endregion

        #region Read/Write Data

        protected override void ReadValuesData(NetworkNode node)
        {
            this.ReadMemoryBank(FEATURE_MB, START_ADDR, TOTAL_ADDR, HandleValuesData, node);
        }

        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            this.UnlockMemoryBank(FEATURE_MB, node);
            this.WriteMemoryBank(FEATURE_MB, START_ADDR, values, node);
            this.LockMemoryBank(FEATURE_MB, node);
        }

        protected override void HandleValuesData(CommunicationMessage message)
        {
            int minRange = 0, maxRange = 0, steps, minSpeed, maxSpeed, curSpeed;
            for (int motor = 0; motor < TOTAL_MOTORS; motor++)
            {
                // Only a byte of exactly 1 counts as enabled; any other value reads as disabled.
                bool isEnabled = (message.Data[motor * BYTES_PER_MOTOR + ENABLE_POS] == 1);

                minRange = (message.Data[motor * BYTES_PER_MOTOR + MIN_RANGE_POS] << FIRST_BYTE_SHIFT) + message.Data[motor * BYTES_PER_MOTOR + MIN_RANGE_POS + 1];
                maxRange = (message.Data[motor * BYTES_PER_MOTOR + MAX_RANGE_POS] << FIRST_BYTE_SHIFT) + message.Data[motor * BYTES_PER_MOTOR + MAX_RANGE_POS + 1];

                minRange = minRange - RANGE_OFFSET;
                maxRange = maxRange - RANGE_OFFSET;

                steps = (message.Data[motor * BYTES_PER_MOTOR + STEPS_POS] << FIRST_BYTE_SHIFT) + message.Data[motor * BYTES_PER_MOTOR + STEPS_POS + 1];
                minSpeed = message.Data[motor * BYTES_PER_MOTOR + MIN_SPEED_POS];
                maxSpeed = message.Data[motor * BYTES_PER_MOTOR + MAX_SPEED_POS];
                curSpeed = message.Data[motor * BYTES_PER_MOTOR + CUR_SPEED_POS];

                // Rows are added in motor order, and the value order must match the column order
                // of the table made in the base constructor.
                this.FeatureData[FeatureSet.MotorControl.Values].Rows.Add(isEnabled, minRange, maxRange, 
                                                                          steps, minSpeed, maxSpeed, curSpeed);

            }
            
        }

        #endregion
    }
}
