using System;
using System.Collections.Generic;

namespace FeatureLumiStep
{
    /// <summary>
    /// Option tables of the LumiStep view model.
    /// </summary>
    public static class LumiStepViewModelDefaults
    {
        /// <summary>
        /// The dim periods the feature offers, keyed by period. The table stands nowhere in the tree
        /// (the scripts take the accepted start hours from the hidden ConstantProvider), so reading
        /// it ends the job with a NotSupportedException naming it.
        /// </summary>
        public static Dictionary<int, string> Configurations => throw new NotSupportedException("LumiStepViewModelDefaults.Configurations");
    }
}
