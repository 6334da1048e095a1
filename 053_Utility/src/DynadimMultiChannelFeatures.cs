/*
 * Names the multi-channel Dynadim feature, using "MC_Dynadim" for id, long name and short name. It
 * has keys for per-channel scenes, scene counts, time-based operation, midnight line, minimum dim
 * level, override and light level. Each member is an independent getter, so their order in the
 * class has no effect.
 */
using Utility;

namespace Utility
{
    public class DynadimMultiChannelFeatures : BaseFeatures, IFeatures
    {
        public string ChannelOneScenes => "Channel 1 Scenes";
        public string ChannelTwoScenes => "Channel 2 Scenes";
        /// <summary>
        /// Two sets of scene-count keys exist: the spaced "Number of Ch1 Scenes" here and the
        /// compact "NrOfCh1Scenes" below. They are distinct strings and cannot be swapped.
        /// </summary>
        public string NumberOfChannelOneScenes => "Number of Ch1 Scenes";
        public string NumberOfChannelTwoScenes => "Number of Ch2 Scenes";
        public string Values => "Values";
        public string MCDynadimNrOfScenes => "MCDynadimNrOfScenes";
        public string TimeBased => "TimeBased";
        public string MidnightLine => "MidnightLine";
        public string Enabled => "Enabled";
        public string NrOfCh1Scenes => "NrOfCh1Scenes";
        public string NrOfCh2Scenes => "NrOfCh2Scenes";
        public string Scenes => "Scenes";
        public string MinDimLevel => "MinDimLevel";
        public string Override => "Override";
        public string FeatureId => "MC_Dynadim";
        public string LongName => "MC_Dynadim";
        public string ShortName => "MC_Dynadim";
        public string LightLevel => "LightLevel";
    }
}
