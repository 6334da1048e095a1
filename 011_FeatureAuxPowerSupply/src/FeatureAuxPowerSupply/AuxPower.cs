namespace FeatureAuxPowerSupply
{
    public static class AuxPower
    {
        /// <summary>
        /// The values of the auxiliary supply setting: the supply is blocked or let through.
        /// </summary>
        public enum VoltageList : byte
        {
            Disable = 0,
            Enable = 1
        }
    }
}
