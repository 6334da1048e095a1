
namespace FeaturesHandler
{
    /// <summary>
    /// A class which describes the feature generation result for a feature
    /// </summary>
    public class FeatureGeneratorResultPerFeature
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureGeneratorResultPerFeature"/> clas
        /// </summary>
        /// <param name="featureId">
        /// The feature id
        /// </param>
        /// <param name="succeeded">
        /// True if it succeeded. Otherwise false.
        /// </param>
        internal FeatureGeneratorResultPerFeature(string featureId, bool succeeded) :
            this(featureId, succeeded, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureGeneratorResultPerFeature"/> clas
        /// </summary>
        /// <param name="featureId">
        /// The feature id
        /// </param>
        /// <param name="succeeded">
        /// True if it succeeded. Otherwise false.
        /// </param>
        /// <param name="errorMessage">
        /// An error message if succeeded is set to false.
        /// </param>
        internal FeatureGeneratorResultPerFeature(string featureId, bool succeeded, string errorMessage)
        {
            // The two-argument constructor passes string.Empty here, so ErrorMessage is never null
            // unless a caller passes null explicitly.
            this.FeatureId = featureId;
            // Succeeded and ErrorMessage are stored independently. Nothing here rejects a failed
            // result with an empty message or a successful result that carries a message.
            this.Succeeded = succeeded;
            this.ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Gets the feature id. I.e. AD, AD2 etc.
        /// </summary>
        public string FeatureId { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the feature file generation succeeded.
        /// </summary>
        public bool Succeeded { get; internal set; }

        /// <summary>
        /// Gets the error message if Succeeded is false.
        /// </summary>
        public string ErrorMessage { get; internal set; }
    }
}
