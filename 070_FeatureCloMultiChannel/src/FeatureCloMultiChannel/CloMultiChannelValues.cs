using System;
using Utility;

namespace FeatureCloMultiChannel
{
    /// <summary>
    /// Column of the schedule tables holding a scene's time; the data handler reads the script's
    /// tables and the file's under the same working hours key.
    /// </summary>
    internal static class Times
    {
        public static string TIME => FeatureSet.CloMultiChannel.WorkingHours;
    }

    /// <summary>
    /// Column of the schedule tables holding a scene's dim level.
    /// </summary>
    internal static class Levels
    {
        public static string LEVEL => FeatureSet.CloMultiChannel.DimLevel;
    }

    /// <summary>
    /// Step between schedule points when the device reports none: half an hour, a 30-unit step.
    /// </summary>
    internal enum TimeIntervals
    {
        HalfHour = 30
    }

    /// <summary>
    /// Highest dim level of a scene when the device reports no power level. Its value stands
    /// nowhere in the tree (the CLO feature hides its own), so reading it ends the job.
    /// </summary>
    internal static class FadeLevels
    {
        public static int MaxFade => throw new NotSupportedException("FadeLevels.MaxFade");
    }
}
