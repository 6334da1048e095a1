/*
 * Adds a FeatureMap.AuxPowerSupply map to the WelvilorScriptV5 maps and leaves the enabled byte
 * count at the inherited 8.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using Utility;

namespace FeatureWelvilor
{
  public class WelvilorScriptV6 : WelvilorScriptV5
  {
    #region Fields

    private readonly List<FeatureMap> _additionalFeatureIndexes;

    #endregion

    #region Constructor

    public WelvilorScriptV6( ICommunicationManager commManager ) : base( commManager )
    {
      _additionalFeatureIndexes = new List<FeatureMap>
      {
        new FeatureMap( new[] { 0, 0, 0, FeatureMap.AuxPowerSupply },
          new[] { null, null, null, FeatureSet.AuxPowerSupply.FeatureId } )
      };
    }

    #endregion

    #region <Base Overrides

    /// <summary>
    /// Each level appends through Union on base.FeatureMaps2, so the result holds the inherited
    /// maps in version order with this map last.
    /// </summary>
    internal override List<FeatureMap> FeatureMaps2 => base.FeatureMaps2.Union( _additionalFeatureIndexes ).ToList();

    #endregion
  }
}
