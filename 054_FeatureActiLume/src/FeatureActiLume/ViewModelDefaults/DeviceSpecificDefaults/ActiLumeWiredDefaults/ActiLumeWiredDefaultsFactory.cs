/*
 * Supplies the wired defaults for the DALI Zentevik device. A base class has a protected static
 * check that picks out that device by its exact type name. A defaults class holds get-only values
 * that are fixed per instance. WiredDefaultsResolver derives from the base to reach the check,
 * then returns the defaults object.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    public class ActiLumeWiredDefaultsFactory
    {
        /// <summary>
        /// Protected, so only derived classes can construct it or use its helpers.
        /// </summary>
        protected ActiLumeWiredDefaultsFactory()
        {
        }

        protected static bool IsDaliZentevikDevice(string typeName)
        {
            // Exact, case-sensitive comparison; null or any other spelling yields false.
            return typeName == "LDLC35DP_7XBITINPUT007_DALIPHIL_000";
        }
    }
    
    public class ActiLumeWiredGeneralDaliZentevikDefaults_2_0 : IActiLumeWiredGeneralDeviceSpecificDefaults
    {
        /// <summary>
        /// Each int value is read from ConstantTable once, when the instance is created, and cannot
        /// change afterwards.
        /// </summary>
        public int Configuration { get; } = ConstantTable.arr(2);

        public int Mode { get; } = ConstantTable.arr(2);

        public int IrChannel { get; } = ConstantTable.arr(0);

        public int Region { get; } = ConstantTable.arr(0);

        public int OccupancySharing { get; } = ConstantTable.arr(2);

        public bool LocalDaylightSensing { get; } = true;

        public bool LocalPresenceSensing { get; } = true;

        public int PresenceSensorSensitivity { get; } = ConstantTable.arr(0);

        public int CalibratedSetpoint { get; } = ConstantTable.arr(38);

        public int NightModeHoldTime { get; } = ConstantTable.arr(4);

        public int NightModeBackgroundLevel { get; } = ConstantTable.arr(4);

        public int NightModeProlongTime { get; } = ConstantTable.arr(2);

        public bool SendHvacMessages { get; } = false;

        public bool DaliOccupancyReporting { get; } = false;
    }
}
