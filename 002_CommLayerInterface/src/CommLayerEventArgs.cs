using System;

namespace CommLayerInterface
{
    #region WelvilorInitializeEventArgs

    /// <summary>
    /// Result of a communication initialization that may also carry the device's WELVILOR feature
    /// result, read while initializing.
    /// </summary>
    public class WelvilorInitializeEventArgs : StatusEventArgs
    {
        public WelvilorInitializeEventArgs(bool result, FeatureResult featureResult, bool cancelled = false)
            : base(result, cancelled)
        {
            FeatureResult = featureResult;
        }

        /// <summary>
        /// The WELVILOR feature result; null when none was read.
        /// </summary>
        public FeatureResult FeatureResult { get; }
    }

    #endregion WelvilorInitializeEventArgs

    #region MessageReceivedEventArgs

    /// <summary>
    /// A message answered by a communication handler.
    /// </summary>
    public class MessageReceivedEventArgs : EventArgs
    {
        public CommunicationMessage Message { get; set; }
    }

    #endregion MessageReceivedEventArgs

    #region ProgressStatusEventArgs

    /// <summary>
    /// Progress of the tracked messages, in percent (0 to 100).
    /// </summary>
    public class ProgressStatusEventArgs : EventArgs
    {
        public double Progress { get; set; }
    }

    #endregion ProgressStatusEventArgs
}
