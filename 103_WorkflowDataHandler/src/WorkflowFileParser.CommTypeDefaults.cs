using CommLayerInterface;

namespace WorkflowDataHandler
{
    public partial class WorkflowFileParser
    {
        /// <summary>
        /// Keeps the options of the other protocol at their defaults: for NFC the dali* keys, for
        /// DALI the EcoFactory link output (exported by the NFC flows only) are dropped before
        /// translation, so they are neither applied nor reported as unrecognised.
        /// </summary>
        private void ParseCommTypeDefaults(CommType commType)
        {
            string[] otherProtocolKeys;
            if (commType == CommType.NFC)
                otherProtocolKeys = new[] { VERIFY, IDENTIFY_ALWAYS, MULTIPLE_DEVICE_CONFIGURING, COMMISSION_ALL, DALI_FACTORY_NEW, CHECK_DEVICE_PRESENT };
            else if (commType == CommType.DALI)
                otherProtocolKeys = new[] { ECO_FACTORYLINK_OUTPUT_LOCATION };
            else
                return;

            foreach (var key in otherProtocolKeys)
                _settings.Remove(key);
        }
    }
}
