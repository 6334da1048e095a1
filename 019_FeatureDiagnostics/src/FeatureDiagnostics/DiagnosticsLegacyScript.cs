/*
 * A diagnostics script that claims no memory banks and lets outside code raise the base
 * feature-received event directly, passing on the feature name, node and result it is given.
 */
using CommLayer;
using NetworkLayout;
using System;
using System.Collections.Generic;

namespace FeatureDiagnostics
{
    [Obsolete]
    public class DiagnosticsLegacyScript : DiagnosticsScript
    {
        public DiagnosticsLegacyScript(ICommunicationManager commManager) : base(commManager) { }


        /// <summary>
        /// Returns an empty list, so this script claims no memory bank.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>();
        }

        /// <summary>
        /// Forwards the given arguments unchanged to InvokeFeatureReceivedEvent without reading
        /// anything from the node.
        /// </summary>
        public void InvokeFeatureReceived(string featureName, NetworkNode node, bool result)
        {
            InvokeFeatureReceivedEvent(featureName, node, result);
        }

        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            throw new NotImplementedException();
        }
    }
}
