/*
 * Declares two plain mutable data holders. Their private fields are reached only through internal
 * get/set properties that store and return values unchanged, with no validation or shared state.
 */
using System;

namespace FeatureActiLume.Scripts
{
  /// <summary>
  /// The class is public but every property is internal, so code outside this assembly can create
  /// instances yet cannot read or set any value.
  /// </summary>
  public class ActiLumeModeGeneralData
  {
    /// <summary>
    /// Fields start at 0 or false until set, and no range is enforced, so any int, including a
    /// negative one, is kept as given.
    /// </summary>
    int mode;
    int level;
    int fadeTime;
    int delay;
    bool enabled;
    int duration;
    int brightness;
    int transition;

    internal int Mode
    {
      get { return mode; }
      set { mode = value; }
    }

    internal int Level
    {
      get { return level; }
      set { level = value; }
    }

    internal int FadeTime
    {
      get { return fadeTime; }
      set { fadeTime = value; }
    }

    internal int Delay
    {
      get { return delay; }
      set { delay = value; }
    }

    internal bool Enabled
    {
      get { return enabled; }
      set { enabled = value; }
    }

    internal int Duration
    {
      get { return duration; }
      set { duration = value; }
    }

    internal int Brightness
    {
      get { return brightness; }
      set { brightness = value; }
    }

    internal int Transition
    {
      get { return transition; }
      set { transition = value; }
    }
  }

  /// <summary>
  /// The Boolean fields default to false, so a new instance reads as all flags cleared.
  /// </summary>
  public class ActiLumeModeGroupData
  {
    int groupLevel;
    Boolean groupEnabled;
    Boolean overrideState;
    Boolean locked;
    int groupDelay;
    Boolean active;
    internal int GroupLevel
    {
      get { return groupLevel; }
      set { groupLevel = value; }
    }

    internal Boolean GroupEnabled
    {
      get { return groupEnabled; }
      set { groupEnabled = value; }
    }

    internal Boolean OverrideState
    {
      get { return overrideState; }
      set { overrideState = value; }
    }

    internal Boolean Locked
    {
      get { return locked; }
      set { locked = value; }
    }

    internal int GroupDelay
    {
      get { return groupDelay; }
      set { groupDelay = value; }
    }

    internal Boolean Active
    {
      get { return active; }
      set { active = value; }
    }
  }
}
