/*
 * Passes a feature name, a bool result and a network node to event handlers; the setters are
 * private, so the values stay as the constructor set them.
 */
using System;
using NetworkLayout;

namespace FeatureGenerics.Scripts
{
    public class FeatureEventArgs : EventArgs
    {
        public FeatureEventArgs(string featureName, bool result, NetworkNode node)
        {
            FeatureName = featureName;
            Result = result;
            Node = node;
        }

        public string FeatureName { get; private set; }

        public bool Result { get; private set; }

        public NetworkNode Node { get; private set; }
    }
}
