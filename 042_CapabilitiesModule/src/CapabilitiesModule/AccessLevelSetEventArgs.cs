using System;
using NetworkLayout;

namespace CapabilitiesModule
{
    /// <summary>
    /// Event data naming the device node an access-level event concerns.
    /// </summary>
    public class AccessLevelSetEventArgs : EventArgs
    {
        /// <summary>
        /// Device NetworkNode that tell us which device this event is related to.  
        /// </summary>
        public NetworkNode NetworkNode { get; set; }

    }
}
