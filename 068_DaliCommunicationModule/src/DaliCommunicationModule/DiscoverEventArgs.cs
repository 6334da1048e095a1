using System;

namespace DaliCommunicationModule
{
    /// <summary>
    /// Progress of a discovery or commissioning run: a status text and the devices found so far.
    /// </summary>
    public class DiscoverEventArgs : EventArgs
    {
        public DiscoverEventArgs(string statusMessage, int numberOfDevicesFound)
        {
            StatusMessage = statusMessage;
            NumberOfDevicesFound = numberOfDevicesFound;
        }

        public string StatusMessage { get; }

        public int NumberOfDevicesFound { get; }
    }
}
