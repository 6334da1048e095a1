using System.Collections.Generic;
using FeatureGenerics.FileHandler;
using FeaturesHandler.DataHandler;

namespace FeaturesHandler
{
    /// <summary>
    /// A class which contains the resulting objects
    /// of generating the his-file.
    /// </summary>
    public class FeatureFileGeneratorResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureFileGeneratorResult"/> class.
        /// This should be used internal only.
        /// </summary>
        internal FeatureFileGeneratorResult()
        {
            // The list starts out empty rather than null, so callers can enumerate
            // ResultPerFeature even when no feature was processed.
            this.ResultPerFeature = new List<FeatureGeneratorResultPerFeature>();
        }

        /// <summary>
        /// Gets a value indicating whether the file generation routine succeeded.
        /// </summary>
        public bool Succeeded { get; internal set; }

        /// <summary>
        /// Gets the result data for the generated his-file.
        /// </summary>
        public SaveData FeatureFileData { get; internal set; }

        /// <summary>
        /// Gets the contained results per feature that is included in the generation
        /// of the his-file. This could be used to see which feature had problems when generating the file.
        /// </summary>
        public List<FeatureGeneratorResultPerFeature> ResultPerFeature { get; internal set; }
    }
}
