/*
 * Maps the enable and disable voltage options, as bytes, to their unblock and block display
 * strings. Each access builds a new dictionary.
 */
using System.Collections.Generic;

namespace FeatureAuxPowerSupply
{
    public static class AuxPowerSupplyDefaults
    {
        public static Dictionary<byte, string> AuxSupplyVoltageList => new Dictionary<byte, string>()
        {
             { (byte)AuxPower.VoltageList.Enable, AuxPowerFeatureString.Unblock },
        { (byte)AuxPower.VoltageList.Disable, AuxPowerFeatureString.Block },
        };

    }
}
