/*
 * Extends WelvilorScriptV2 with one extra feature map, keyed by FeatureMap.DimmingType, and sets
 * the enabled-data length to 8. WelvilorScriptV4 through WelvilorScriptV6 inherit that length
 * until WelvilorScriptV7 raises it to 9.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using Utility;

namespace FeatureWelvilor
{
  public class WelvilorScriptV3 : WelvilorScriptV2
  {
    #region Fields

    private const byte ENABLED_DATA_LENGTH = 8;

    private readonly List<FeatureMap> _additionalFeatureIndexes;

    #endregion
    
    #region Constructor

    public WelvilorScriptV3( ICommunicationManager commManager ) : base( commManager )
    {
      _additionalFeatureIndexes = new List<FeatureMap>
      {
        new FeatureMap( new[] { 0, 0, 0, FeatureMap.DimmingType }, new[] { null, null, null, FeatureSet.CodedMains.FeatureId } )
      };
    }

    #endregion

    #region Base Overrides

    internal override byte EnabledByteCount => ENABLED_DATA_LENGTH;
    /// <summary>
    /// Concat appends the extra map after the base maps and keeps any duplicates. A new list is
    /// built on every read.
    /// </summary>
    internal override List<FeatureMap> FeatureMaps2 => base.FeatureMaps2.Concat( _additionalFeatureIndexes ).ToList();

    #endregion
  }
}
