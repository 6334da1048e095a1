/*
 * Constant general defaults for the Zentevik DALI type; ActiLumeGeneralDefaultsFactory returns
 * this class for every type name and firmware version. No property reads any state.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeDefaults
{
    public class ActiLumeGeneralDaliZentevikDefaults_1_0 : IActiLumeGeneralDeviceSpecificDefaults
    {
        public int Region => 0;
        public int Mode => 2;
        public int CalibratedSetpoint => 13;
        public int Configuration => 2;
        public bool SendHvacMessages => false;
        public int OccupancySharing => 2;
        public int FadeTime => 2;
        public int IrChannel => 0;
        public bool BurnIn => false;
        public bool WalkTest => false;
    }
}
