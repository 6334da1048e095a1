/*
 * Returns a fixed set of general settings with no fields. Every getter calls ConstantTable afresh
 * on each read, and BurnIn alone is a literal.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
    /// <summary>
    /// Zentevik DALI defaults for every other firmware version, and the fallback when the llc code
    /// is not recognised.
    /// </summary>
    public class ActiLumeWirelessGeneralDaliZentevikDefaults_4_1_2 : IActiLumeWirelessGeneralDeviceSpecificDefaults
    {
        /// <summary>
        /// This value comes from entry 0, the same entry that IrChannel and OccupancyModeOverride
        /// read.
        /// </summary>
        public int Region
        {
            get
            {
                return ConstantTable.arr(0);
            }
        }

        public int Mode
        {
            get
            {
                return ConstantTable.arr(2);
            }
        }

        public int IrChannel
        {
            get
            {
                return ConstantTable.arr(0);
            }
        }

        /// <summary>
        /// Entry 30 here, shared with the 4_1_13 DALI class.
        /// </summary>
        public int CalibratedSetpoint
        {
            get
            {
                return ConstantTable.arr(30);
            }
        }

        public bool BurnIn
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Mode, IrChannel, BurnIn and this factor, entry 29, return the same as in the 1-10V
        /// class.
        /// </summary>
        public int SetpointCorrectionFactor
        {
            get
            {
                return ConstantTable.arr(29);
            }
        }

        public int OccupancyModeOverride
        {
            get
            {
                return ConstantTable.arr(0);
            }
        }
    }
}
