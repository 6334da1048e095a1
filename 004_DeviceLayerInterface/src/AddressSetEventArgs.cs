/*
 * Event data carrying the network node whose address was set.
 */
using System;
using NetworkLayout;

namespace DeviceLayerInterface
{
    public class AddressSetEventArgs : EventArgs
    {
        public NetworkNode NetworkNode { get; set; }
    }
}
