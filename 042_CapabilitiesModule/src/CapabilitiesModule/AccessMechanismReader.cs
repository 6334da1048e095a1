using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

namespace CapabilitiesModule
{
    /// <summary>
    /// Response enumeration specifying the device Acess Mechanism when a read operation occurs via the<see cref ="AccessMechanismReader.ReadAccessMechanism"/> method.
    /// </summary>
    public enum AccessMechanism
    {
        /// <value> The access mechanism type is not supported or not applicable to the node/device</value>
        None,
        /// <value>The wireless mesh device accepts password access for write operations.</value>
        Password,
        /// <value>The wireless mesh device accepts PKI signatures for write operations.</value>
        PAS
    };

    /// <summary>
    /// Reads whether a device accepts passwords or signatures and reports the result through
    /// AccessMechanismReturned.
    /// </summary>
    public class AccessMechanismReader
    {
        #region Constants
        /// <summary>
        /// Property ID  for Access Mechanism Reply message.
        /// </summary>
        private const ushort ACCESS_MB = 0xC801;

        /// <summary>
        /// Request type for Access Mechanism Reply message.
        /// </summary>
        private const byte ACCESS_MECH_BYTE = 7;

        /// <summary>
        /// List of feature names that are supported by the PAS access mechanism
        /// </summary>
        public static readonly List<String> OpenFeatures = new List<String>()
        {
            StringVault.LookupString(29764),
            StringVault.LookupString(29848),
            StringVault.LookupString(29927),
            StringVault.LookupString(29907)
        };

        #endregion


        public AccessMechanismReader(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        #region Fields
        private readonly ICommunicationManager _commManager;
        #endregion Fields

        #region Events
        public event EventHandler AccessMechanismReturned;
        #endregion Events

        #region Properties
        public AccessMechanism DeviceAccessMechanism { get; private set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Asynchronous: DeviceAccessMechanism is valid only after AccessMechanismReturned has been
        /// raised.
        /// </summary>
        public void ReadAccessMechanism(NetworkNode node)
        {
            _commManager.DataContainerRead(
                node, ACCESS_MB,
                (byte)Properties.ACCESS_MECH_MSG_CLASS,
                (byte)Properties.ACCESS_MECH_REQUEST_TYPE,
                AccessMechanismValidationRead, null);
        }

        /// <summary>
        /// Exact, case-sensitive match against OpenFeatures, as List.Contains uses default string
        /// equality.
        /// </summary>
        public Boolean IsOpoenFeature(String longName)
        {
            return OpenFeatures.Contains(longName);
        }

        /// <summary>
        /// Event handler when Access Level Mechanism is successfullyfully validated. 
        /// </summary>
        /// <param name="message"> Message returned by the read.</param>
        private void AccessMechanismValidationRead(CommunicationMessage message)
        {
            // Fallback value used when the reply carries no data.
            int accessByte = ConstantTable.aaw(2);
            // Guards against a null or empty payload before indexing into it.
            if ((null != message.Data) && (0 != message.Data.Length))
            {
                // Only the masked bits of the reply byte select the mechanism; other bits are
                // ignored.
                accessByte = message.Data[ConstantTable.aaw(2)] & ConstantTable.aaw(14);
            }

            // Any value other than 0 or 1 falls through to the default mechanism.
            switch (accessByte)
            {
                case 0:
                    DeviceAccessMechanism = (AccessMechanism)ConstantTable.aaw(2);
                    break;
                case 1:
                    DeviceAccessMechanism = (AccessMechanism)ConstantTable.aaw(5);
                    break;
                default:
                    DeviceAccessMechanism = (AccessMechanism)ConstantTable.aaw(0);
                    break;
            }

            // Copied to a local so the null check and the call use the same delegate even if a
            // handler unsubscribes in between.
            var handler = AccessMechanismReturned;
            if (null == handler) return;
            handler(this, EventArgs.Empty);
        }
        #endregion Methods
    }
}
