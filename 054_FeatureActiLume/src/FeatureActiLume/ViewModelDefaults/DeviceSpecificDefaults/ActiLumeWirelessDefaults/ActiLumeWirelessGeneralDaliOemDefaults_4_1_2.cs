/*
 * Gives fixed general defaults for one wireless device through
 * IActiLumeWirelessGeneralDeviceSpecificDefaults. Each read-only property returns a
 * ConstantTable.arr entry and has no setter or backing state. BurnIn turns its entry into a flag
 * by comparing it with zero.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
    public class ActiLumeWirelessGeneralDaliOemDefaults_4_1_2 : IActiLumeWirelessGeneralDeviceSpecificDefaults
    {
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

        public int CalibratedSetpoint
        {
            get
            {
                return ConstantTable.arr(23);
            }
        }

        /// <summary>
        /// Region, IrChannel and BurnIn all read ConstantTable.arr(0), and Mode and
        /// OccupancyModeOverride both read arr(2). Changing one entry therefore moves every
        /// property that uses it.
        /// </summary>
        public bool BurnIn
        {
            get
            {
                return ConstantTable.arr(0) != 0;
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
