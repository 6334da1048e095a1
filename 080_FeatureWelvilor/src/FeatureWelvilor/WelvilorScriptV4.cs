/*
 * Adds one feature map, keyed by FeatureMap.StepDimming, to those inherited from WelvilorScriptV3
 * and keeps the inherited enabled byte count.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using Utility;

namespace FeatureWelvilor
{
  public class WelvilorScriptV4 : WelvilorScriptV3
  {
    #region Fields

    private readonly List<FeatureMap> _additionalFeatureIndexes;

    #endregion

    #region Constructor

    public WelvilorScriptV4( ICommunicationManager commManager ) : base( commManager )
    {
      _additionalFeatureIndexes = new List<FeatureMap>
      {
        new FeatureMap( new[] { 0, 0, 0, FeatureMap.StepDimming }, new[] { null, null, null, FeatureSet.StepDimming.FeatureId } )
      };
    }

    #endregion

    #region Base Overrides

    /// <summary>
    /// Union keeps the base order and appends the new map last. It drops any entry that
    /// FeatureMap's equality treats as already present, and each read builds a new list.
    /// </summary>
    internal override List<FeatureMap> FeatureMaps2 => base.FeatureMaps2.Union( _additionalFeatureIndexes ).ToList();

    #endregion
  }
}
