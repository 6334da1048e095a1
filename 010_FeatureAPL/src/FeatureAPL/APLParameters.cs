namespace FeatureAPL
{
    /// <summary>
    /// Defines the static list of APL parameters.
    /// </summary>
    public static class APLParameters
    {
        /// <summary>
        /// Gets the value of the APL parameter.
        /// </summary>
        public static string APLValue
        {
            // The property returns its own name, so the parameter's name and value are the same
            // string.
            get { return "APLValue"; }
        }
    }
}
