using System;
using System.Collections.Generic;

namespace DatabaseHandler.EcoFactoryLink
{
    /// <summary>
    /// The local cache of the types received from the cloud, as the feature view models read it.
    /// </summary>
    public interface ICloudDatabaseHandler
    {
        [Obsolete]
        List<LuminaireType> GetLuminaireTypes();
    }
}
