/*
 * Adds two feature maps, TunableWhite then Dipswitch, to those of WelvilorScriptV6 and raises the
 * enabled-data length from 8 to 9.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using Utility;

namespace FeatureWelvilor
{
  public class WelvilorScriptV7 : WelvilorScriptV6
  {
    #region Fields

    /// <summary>
    /// This is separate from the private constant in WelvilorScriptV3. Only the EnabledByteCount
    /// override below makes 9 take effect.
    /// </summary>
    private const byte ENABLED_DATA_LENGTH = 9;

    private readonly List<FeatureMap> _additionalFeatureIndexes;

    #endregion

    #region Constructor

    public WelvilorScriptV7( ICommunicationManager commManager ) : base( commManager )
    {
      _additionalFeatureIndexes = new List<FeatureMap>
      {
        new FeatureMap( new[] { 0, 0, 0, FeatureMap.TunableWhite }, new[] { null, null, null, FeatureSet.TunableWhite.FeatureId } ),
        new FeatureMap( new[] { 0, 0, 0, FeatureMap.Dipswitch }, new[] { null, null, null, FeatureSet.Dipswitch.FeatureId } )
      };
    }

    #endregion

    #region Base Overrides

    internal override byte EnabledByteCount => ENABLED_DATA_LENGTH;
    /// <summary>
    /// Both new maps are appended, in their list order, after the inherited ones, and Union drops
    /// any entry FeatureMap's equality finds already present.
    /// </summary>
    internal override List<FeatureMap> FeatureMaps2 => base.FeatureMaps2.Union( _additionalFeatureIndexes ).ToList();

    #endregion
  }
}
