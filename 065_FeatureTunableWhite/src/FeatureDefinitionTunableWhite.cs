using System;

namespace ProtocolLib.Features.FeatureTunableWhite
{
    /// <summary>
    /// Definition of the tunable white feature in the protocol: its file versions. No file holds
    /// their numbers, so reading one ends the job with a NotSupportedException naming it.
    /// </summary>
    internal static class FeatureDefinitionTunableWhite
    {
        internal static class Version
        {
            public static int Split2Groups => throw new NotSupportedException("FeatureDefinitionTunableWhite.Version.Split2Groups");

            public static int Split2GroupsWithSwitchIcons => throw new NotSupportedException("FeatureDefinitionTunableWhite.Version.Split2GroupsWithSwitchIcons");
        }
    }
}
