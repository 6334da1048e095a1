/*
 * Models one entry of a dimming schedule as a time, a dim level, a fade time and, when
 * DynadimTwBased is Enabled, a cct power value, each held as a bounded Parameter. Both
 * constructors build these parameters and then register them in a keyed dictionary. That
 * dictionary drives validation, clipping, equality and serialization, so a parameter left out of
 * it is ignored by all of these. Validate and Clip fold the member statuses into the scene's own
 * status and message, and scenes sort by their time value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDynadimmer
{
    /// <summary>
    /// Extends Parameter so a whole scene can be validated, copied and serialized like one
    /// parameter, and implements IComparable for ordering by time.
    /// </summary>
    public class DynadimScene: Parameter, IComparable
    {
        private readonly DynadimTwBased _twBased;
        /// <summary>
        /// Keyed by DynadimParameters names; holds only the parameters that take part in
        /// validation, equality and serialization.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        private readonly Parameter<DateTime> _time;
        private readonly Parameter<int> _dimLevel;
        private readonly Parameter<int> _fadeTime;
        private readonly Parameter<int> _cctPower;

        /// <summary>
        /// Builds fresh parameters whose ranges depend on the two flags: the cct range is set only
        /// when twBased is Enabled, and the fade time maximum depends on exfadetime.
        /// </summary>
        public DynadimScene(DynadimTwBased twBased = DynadimTwBased.Disabled, DynadimExtendedFadeTime exfadetime = DynadimExtendedFadeTime.Disabled)
            : base(Strings.LocalizedString04, "")
        {
            _twBased = twBased;
            // Min is midnight on the first day and Max is on the second day at hour vc(21), so a
            // schedule time may run past midnight into the next day.
            _time = new Parameter<DateTime>(DynadimParameters.ScheduleTime, Strings.DynadimScene_DynadimScene_Time)
            {
                Min = new DateTime(ConfigValues.vc(7), 1, 1, 0, 0, 0),
                Max = new DateTime(ConfigValues.vc(7), 1, 2, ConfigValues.vc(21), 0, 0),
            };
            _dimLevel = new Parameter<int>(DynadimParameters.ScheduleLevel, Strings.DynadimScene_DynadimScene_DimLevel)
            {
                Min = 0,
                Max = ConfigValues.vc(86),
            };
            _fadeTime = new Parameter<int>(DynadimParameters.ScheduleFade, Strings.DynadimScene_DynadimScene_FadeTime)
            {
                Min = 0,
            };
            // Without twBased this parameter keeps its default bounds and is never registered in
            // _parameters.
            _cctPower = new Parameter<int>(DynadimParameters.ScheduleCct, Strings.DynadimScene_DynadimScene_CCT);
            if (twBased == DynadimTwBased.Enabled)
            {
                _cctPower.Min = ConfigValues.vc(87);
                _cctPower.Max = ConfigValues.vc(88);
            }

            if(exfadetime == DynadimExtendedFadeTime.Enabled)
            {
                _fadeTime.Max = ConfigValues.vc(89);
            }
            else
            {
                _fadeTime.Max = ConfigValues.vc(90);
            }

            // Must run after the fields are created, since it registers them; a second call would
            // throw on the duplicate dictionary keys.
            AddParameters();
        }

        /// <summary>
        /// Clones each member parameter of the source and copies its status and message. The
        /// twBased argument, not the source's mode, decides whether cct is registered.
        /// </summary>
        public DynadimScene(DynadimScene scene, DynadimTwBased twBased = DynadimTwBased.Disabled) : base(scene.Name, scene.ReadableName)
        {
            _twBased = twBased;
            _status = scene.Status;
            _message = scene.StatusMessage;
            _time = (Parameter<DateTime>)scene.Time.Clone();
            _fadeTime = (Parameter<int>)scene.FadeTime.Clone();
            _dimLevel = (Parameter<int>)scene.DimLevel.Clone();
            _cctPower = (Parameter<int>)scene.CctPower.Clone();
            AddParameters();
        }

        public Parameter<DateTime> Time => _time;
        public Parameter<int> DimLevel => _dimLevel;
        public Parameter<int> FadeTime => _fadeTime;
        public Parameter<int> CctPower => _cctPower;

        /// <summary>
        /// ANDs the validity of every registered parameter. The one whose name matches string 6859
        /// is skipped while its value is -1, so that value never counts against the scene; the cast
        /// assumes it is an int parameter.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                bool res = true;
                foreach (Parameter p in _parameters.Values)
                {
                    if (p.Name == StringTableLoader.LookupString(6859))
                    {
                        if (((Parameter<int>)p).Value != -1)
                        {
                            res &= p.IsValid;
                        }
                    }

                    else
                    {
                        res &= p.IsValid;
                    }
                }


                return res;
            }
        }

        internal Dictionary<string, Parameter> Parameters => _parameters;

        /// <summary>
        /// Builds one line per parameter from its name, a looked-up separator and its value; the
        /// cct line appears only when twBased is Enabled.
        /// </summary>
        public override string ToString()
        {
            string res = string.Empty;
            res = res + string.Format(Time.Name + StringTableLoader.LookupString(6908) + Time.Value + Environment.NewLine);
            res = res + string.Format(DimLevel.Name + StringTableLoader.LookupString(6908) + DimLevel.Value + Environment.NewLine);
            res = res + string.Format(FadeTime.Name + StringTableLoader.LookupString(6908) + FadeTime.Value + Environment.NewLine);
            if (_twBased == DynadimTwBased.Enabled)
            {
                res = res + string.Format(CctPower.Name + StringTableLoader.LookupString(6908) + CctPower.Value + Environment.NewLine);
            }

            return res;
        }

        /// <summary>
        /// The other parameter must be a DynadimScene or the cast throws; cct is copied only when
        /// this scene has twBased Enabled.
        /// </summary>
        public override void Copy(Parameter other)
        {
            DynadimScene scene = (DynadimScene)other;

            _time.Copy(scene.Time);
            _dimLevel.Copy(scene.DimLevel);
            _fadeTime.Copy(scene.FadeTime);
            if(_twBased == DynadimTwBased.Enabled)
            {
                _cctPower.Copy(scene.CctPower);
            }
        }

        public override object Clone()
        {
            // Passes this scene's own mode so the clone registers the same parameters.
            return new DynadimScene(this,_twBased);
        }

        /// <summary>
        /// Returns false for anything that is not a scene. Otherwise each registered parameter is
        /// compared with the one under the same key in the other scene, and every pair is checked
        /// without stopping early.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            DynadimScene tmp = other as DynadimScene;

            if (tmp == null)
            {
                return false;
            }

            bool res = true;

            foreach (KeyValuePair<string,Parameter> valuePair in _parameters)
            {
                res &= valuePair.Value.Equals(tmp.Parameters[valuePair.Key]);
            }

            return res;
        }
        /// <summary>
        /// Orders scenes by ascending Time value: a scene at 06:00 compared with one at 08:00
        /// returns -1, and equal times return 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            DynadimScene ds = (DynadimScene)obj;
            if (ds.Time.Value > Time.Value)
                return -1;
            if (ds.Time.Value < Time.Value)
                return 1;
            return 0;
        }

        /// <summary>
        /// Time is only validated, never clipped. Cct is skipped entirely while its value is -1;
        /// otherwise it is validated and then clipped. Every other parameter is clipped, and only
        /// the processed parameters feed the combined status.
        /// </summary>
        public override void Clip()
        {
            var res = new List<Parameter>();

            foreach (KeyValuePair<string, Parameter> p in _parameters)
            {
                if (p.Key != DynadimParameters.ScheduleTime)
                {
                    if (p.Key == DynadimParameters.ScheduleCct)
                    {
                        if (((Parameter<int>)p.Value).Value != -1)
                        {
                            p.Value.Validate();
                            p.Value.Clip();
                            res.Add(p.Value);
                        }
                    }

                    else
                    {
                        p.Value.Clip();
                        res.Add(p.Value);
                    }
                }
                else
                {
                    p.Value.Validate();
                    res.Add(p.Value);
                }
            }

            _status = ViewModelUtility.GetCombinedStatus(res, ref _message);
        }
        /// <summary>
        /// Validates every registered parameter, skipping the one named by string 6911 while its
        /// value is -1, then combines the status of all registered parameters.
        /// </summary>
        public override void Validate()
        {
            foreach(Parameter p in _parameters.Values)
            {
                if(p.Name == StringTableLoader.LookupString(6911))
                {
                    if(((Parameter<int>)p).Value != -1)
                    {
                        p.Validate();
                    }
                }

                else
                {
                    p.Validate();
                }
            }

            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Pairs the scene's readable name with one serialized item per registered parameter, so
        /// cct is written only when it is registered.
        /// </summary>
        public override SerializedFeatureItemData Serialize()
        {
            var data = new SerializedFeatureItemData(ReadableName, string.Empty, string.Empty, null);
            foreach(Parameter p in _parameters.Values)
            {
                data.ItemValues.Add(p.Serialize());
            }
            return data;
        }

        /// <summary>
        /// Registers time, level and fade, then cct only when twBased is Enabled.
        /// </summary>
        private void AddParameters()
        {
            _parameters.Add(DynadimParameters.ScheduleTime, _time);
            _parameters.Add(DynadimParameters.ScheduleLevel, _dimLevel);
            _parameters.Add(DynadimParameters.ScheduleFade, _fadeTime);
            if (_twBased == DynadimTwBased.Enabled)
            {
                _parameters.Add(DynadimParameters.ScheduleCct, _cctPower);
            }
        }
    }
}
