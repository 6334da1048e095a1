namespace Utility
{
    using System;

    /// <summary>
    /// Class FeatureSettings.
    /// Implements the <see cref="Utility.IFeatureSettings" />
    /// Implements the <see cref="System.IEquatable{Utility.IFeatureSettings}" />
    /// </summary>
    /// <seealso cref="Utility.IFeatureSettings" />
    /// <seealso cref="System.IEquatable{Utility.IFeatureSettings}" />
    public class FeatureSettings : IFeatureSettings, IEquatable<IFeatureSettings>
    {
        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureSettings"/> class.
        /// </summary>
        public FeatureSettings()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureSettings"/> class.
        /// </summary>
        /// <param name="featureId">The feature identifier.</param>
        /// <param name="featureVersion">The feature version.</param>
        /// <param name="featureIdExtension">The feature identifier extension.</param>
        public FeatureSettings(string featureId, int featureVersion, int? featureIdExtension = null)
        {
            // A null extension is stored as null and takes part in equality.
            FeatureId = featureId;
            FeatureVersion = featureVersion;
            FeatureIdExtension = featureIdExtension;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureSettings"/> class.
        /// </summary>
        /// <param name="featureSettings">The feature settings.</param>
        public FeatureSettings(IFeatureSettings featureSettings)
        {
            // Copies the three fields. A null argument throws NullReferenceException.
            FeatureId = featureSettings.FeatureId;
            FeatureVersion = featureSettings.FeatureVersion;
            FeatureIdExtension = featureSettings.FeatureIdExtension;
        }

        /// <summary>
        /// Gets or sets the feature identifier.
        /// </summary>
        /// <value>The feature identifier.</value>
        /// <inheritdoc />
        public string FeatureId { get; set; }

        /// <summary>
        /// Gets or sets the feature version.
        /// </summary>
        /// <value>The feature version.</value>
        /// <inheritdoc />
        public int FeatureVersion { get; set; }

        /// <summary>
        /// Gets or sets the feature identifier extension.
        /// </summary>
        /// <value>The feature identifier extension.</value>
        /// <inheritdoc />
        public int? FeatureIdExtension { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="IFeatureSettings" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="IFeatureSettings" /> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="IFeatureSettings" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        /// <inheritdoc />
        public bool Equals(IFeatureSettings other)
        {
            // Equal only when the identifier, extension and version all match. The identifier
            // comparison is ordinal and case-sensitive. Two null extensions are equal, but null
            // and 0 are not.
            return other != null && (FeatureId == other.FeatureId && FeatureIdExtension == other.FeatureIdExtension && FeatureVersion == other.FeatureVersion);
        }

        /// <summary>
        /// Equal to another feature setting with the same identifier, extension and version, so
        /// lists of settings find each other by value.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as IFeatureSettings);
        }

        public override int GetHashCode()
        {
            return (FeatureId?.GetHashCode() ?? 0) ^ FeatureVersion ^ (FeatureIdExtension ?? -1).GetHashCode();
        }
        #endregion
    }
}
