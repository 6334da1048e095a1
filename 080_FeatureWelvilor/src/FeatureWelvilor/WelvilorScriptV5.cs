/*
 * Adds one feature map for FeatureMap.DriverTemperatureProtection to the maps inherited from
 * WelvilorScriptV4. Everything else, including the enabled byte count, is inherited.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using Utility;

namespace FeatureWelvilor
{
  public class WelvilorScriptV5 : WelvilorScriptV4
  {
    #region Fields

    private readonly List<FeatureMap> _additionalFeatureIndexes;

    #endregion

    #region Constructor

    public WelvilorScriptV5( ICommunicationManager commManager ) : base( commManager )
    {
      // Only the fourth slot of each array is filled; the first three slots hold 0 and null.
      _additionalFeatureIndexes = new List<FeatureMap>
      {
        new FeatureMap( new[] { 0, 0, 0, FeatureMap.DriverTemperatureProtection },
          new[] { null, null, null, FeatureSet.DriverTemperatureProtection.FeatureId } )
      };
    }

    #endregion

    #region Base Overrides

    internal override List<FeatureMap> FeatureMaps2 => base.FeatureMaps2.Union( _additionalFeatureIndexes ).ToList();

    #endregion
  }
}
