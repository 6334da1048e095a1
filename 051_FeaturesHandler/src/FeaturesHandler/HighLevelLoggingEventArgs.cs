using System;
using NetworkLayout;

namespace FeaturesHandler
{
    /// <summary>
    /// The direction of a logged feature transfer.
    /// </summary>
    public enum CommunicationState
    {
        Read,
        Write
    }

    /// <summary>
    /// One transfer of a part of a feature, for the communication log: which part, of which
    /// feature, to or from which address, when, and whether it succeeded.
    /// </summary>
    public class HighLevelLoggingEventArgs : EventArgs
    {
        public NetworkAddress Addr { get; set; }

        public string FeatureSet { get; set; }

        public DateTime TimeStamp { get; set; }

        public string FeatureName { get; set; }

        public bool Succes { get; set; }

        public CommunicationState State { get; set; }
    }
}
