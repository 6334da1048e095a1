/*
 * Supplies fixed general settings. Each property recomputes its value from a ConstantTable entry
 * on every read, except BurnIn, which is the literal false, and the object keeps no state.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
    /// <summary>
    /// Factory defaults for Zentevik DALI sensors; DeviceDefaultsFactory picks this class only for
    /// one exact firmware version.
    /// </summary>
    public class ActiLumeWirelessGeneralDaliZentevikDefaults_4_1_13 : IActiLumeWirelessGeneralDeviceSpecificDefaults
    {
        /// <summary>
        /// Region, IrChannel and OccupancyModeOverride read the same entry 0, so they always return
        /// equal values.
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
        /// Every property reads the same source as in the 4_1_2 DALI class, so picking one class
        /// over the other changes no value.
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
