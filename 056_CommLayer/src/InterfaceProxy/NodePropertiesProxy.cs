/*
 * Forwards node-property requests to the communication handler that matches each node's type, and
 * re-raises that handler's change notification as this proxy's own NodePropertiesChanged event.
 * Every call looks the handler up again through the communication manager. ReadNodeProperties and
 * GetUniqueChipId throw when the handler does not implement INodeProperties, while
 * SupportsPropertyReading returns false. Each read adds a subscription, and the next notification
 * from a handler removes one.
 */
using CommLayerInterface;
using NetworkLayout;
using System;

namespace CommLayer.InterfaceProxy
{
    public class NodePropertiesProxy
    {
        private readonly ICommunicationManager _commManager;
        private INodeProperties _nodeProperties;

        public NodePropertiesProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        public event EventHandler<EventArgs> NodePropertiesChanged;

        public void ReadNodeProperties(NetworkNode node)
        {
            // The handler is kept in a field so the change callback can fall back to it when the
            // sender is not an INodeProperties.
            _nodeProperties = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type)) as INodeProperties;

            if (_nodeProperties == null)
            {
                throw new InvalidOperationException(string.Format(Strings.LocalizedText08, Strings.LocalizedText05));
            }

            // Subscribing before the read starts means a notification raised during
            // ReadNodeProperties is still caught.
            _nodeProperties.NodePropertiesChanged += _nodeProperties_NodePropertiesChanged;
            _nodeProperties.ReadNodeProperties(node);
        }

        public string GetUniqueChipId(NetworkNode node)
        {
            // This overwrites the stored handler; a pending change from an earlier read still
            // unsubscribes from the handler that raised it.
            _nodeProperties = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type)) as INodeProperties;

            if (_nodeProperties == null)
            {
                throw new InvalidOperationException(string.Format(Strings.LocalizedText08, Strings.LocalizedText05));
            }

            return _nodeProperties.GetUniqueChipId(node);
        }

        public bool SupportsPropertyReading(NetworkNode node)
        {
            var handler = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type));
            // A missing or unsuitable handler is reported as false here rather than as the
            // exception the other two methods throw.
            if (!(handler is INodeProperties nodeProperties))
            {
                return false;
            }
            else
            {
                return nodeProperties.SupportsPropertyReading(node);
            }
        }

        /// <summary>
        /// Each notification removes one subscription, so a handler read twice before it reports
        /// still forwards a later change.
        /// </summary>
        private void _nodeProperties_NodePropertiesChanged(object sender, EventArgs e)
        {
            // unsubscribe
            (sender as INodeProperties ?? _nodeProperties).NodePropertiesChanged -= _nodeProperties_NodePropertiesChanged;
            OnNodePropertiesChanged();
        }

        private void OnNodePropertiesChanged()
        {
            NodePropertiesChanged?.Invoke(this, new EventArgs());
        }
    }
}
