using System;

namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Class representing a container of the data contained in the SceneData Referenced Type
    /// </summary>
    public class ActiLumeWiredSceneData
    {
        /// <summary>
        /// Gets or sets the group dim behavior
        /// </summary>
        internal int DimBehavior
        {
            // Holds the view-model behavior: 0 automatic, 1 ignore, 2 manual; writes reject any
            // other value.
            get;
            // Set by the caller for writes and by the notification handler for reads.
            set;
        }

        /// <summary>
        /// Gets or sets the group dim level
        /// </summary>
        internal int DimLevel
        {
            // Range 0 to 100; only used for the device when the behavior is manual.
            get;
            // Value 0 is also what is stored on reads of auto or ignore channels.
            set;
        }
    }
}
