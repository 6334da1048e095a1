/*
 * Supplies fixed general settings for 1-10V devices. Each getter reads a ConstantTable entry on
 * every call, apart from BurnIn's literal false, and nothing is stored.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
    /// <summary>
    /// 1-10V Zentevik defaults; unlike the DALI classes, Region and OccupancyModeOverride read
    /// index 2 and CalibratedSetpoint reads index 23.
    /// </summary>
    public class ActiLumeWirelessGeneralOneToTenVZentevikDefaults_4_1_2 : IActiLumeWirelessGeneralDeviceSpecificDefaults
    {
        /// <summary>
        /// Region, Mode and OccupancyModeOverride all read entry 2, so the three always report one
        /// value.
        /// </summary>
        public int Region
        {
            get
            {
                return ConstantTable.arr(2);
            }
        }

        public int Mode
        {
            get
            {
                return ConstantTable.arr(2);
            }
        }

        /// <summary>
        /// IrChannel reads entry 0, as in both DALI classes; Mode, BurnIn and
        /// SetpointCorrectionFactor also match those classes.
        /// </summary>
        public int IrChannel
        {
            get
            {
                return ConstantTable.arr(0);
            }
        }

        public int CalibratedSetpoint
        {
            get
            {
                return ConstantTable.arr(23);
            }
        }

        public bool BurnIn
        {
            get
            {
                return false;
            }
        }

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
                return ConstantTable.arr(2);
            }
        }
    }
}
