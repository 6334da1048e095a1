/*
 * Holds a network's root node, built from a protocol type, and tracks which node is selected,
 * raising an event only when the selection actually changes.
 */
using System;

namespace NetworkLayout
{
    public class NetworkLayout
    {
        private readonly NetworkNode _network;
        private NetworkNode _selectedNode;

        public NetworkLayout(ProtocolType type)
        {
            _network = new NetworkNode(type);
            _network.Name = "NETWORK_NAME";
            // Selection starts on the root node.
            _selectedNode = _network;
        }
        
        public event EventHandler SelectedNodeChanged;

        public NetworkNode SelectedNode
        {
            get => _selectedNode;
            set
            {
                // Reassigning the node that is already selected raises no event.
                if (_selectedNode != value)
                {
                    _selectedNode = value;
                    OnSelectedNodeChanged();
                }
            }
        }

        public NetworkNode Root => _network;

        private void OnSelectedNodeChanged()
        {
            SelectedNodeChanged?.Invoke(this, new EventArgs());
        }
    }
}
