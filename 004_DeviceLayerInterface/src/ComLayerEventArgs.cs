/*
 * Event data types for device and communication events: a virtual device, a previous device with
 * its communication type, a changed communication message, and an assigned transaction id. The
 * last two are immutable and are set only through their constructors.
 */
using System;
using CommLayerInterface;

namespace DeviceLayerInterface
{
    public class VirtualDeviceEventArgs : EventArgs
    {
        public IDevice VirtualDevice { get; set; }
    }

    public class DeviceEventArgs : EventArgs
    {
        public IDevice PreviousDevice { get; set; }

        public CommType CommType { get; set; }
    }

    public class DataChangedEventArgs : EventArgs
    {
        public DataChangedEventArgs(CommunicationMessage communicationMessage)
        {
            CommunicationMessage = communicationMessage;
        }

        public CommunicationMessage CommunicationMessage { get; }
    }

    public class TransactionIdAssignedEventArgs : EventArgs
    {
        public TransactionIdAssignedEventArgs(int transactionId)
        {
            TransactionId = transactionId;
        }

        public int TransactionId { get; }
    }
}
