/*
 * Event data reporting whether a collision occurred, and at which address.
 */
using System;

namespace DeviceLayerInterface
{
    public class CollisionEventArgs : EventArgs
    {
        public bool Collision { get; set; }

        public object Address { get; set; }
    }
}
