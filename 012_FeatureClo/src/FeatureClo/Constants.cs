using System;

namespace FeatureClo
{
    /// <summary>
    /// CLO schedule values other features share. Their values stand nowhere in the tree (the CLO
    /// view model takes its own from the hidden NumericConstants), so reading one ends the job with
    /// a NotSupportedException naming it.
    /// </summary>
    public static class Constants
    {
        public static int IGNORE_END_TIME => throw new NotSupportedException("FeatureClo.Constants.IGNORE_END_TIME");

        public static int DEFAULT_MAX_BURNING_HOURS => throw new NotSupportedException("FeatureClo.Constants.DEFAULT_MAX_BURNING_HOURS");
    }
}
