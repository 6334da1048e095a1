/*
 * Models one schedule scene holding three parameters: a time, a fade time and a dim level. Both
 * constructors create or take the parameters first and then call Init, which registers them in a
 * keyed table. IsValid, Equals, Clip, Validate and Serialize all walk that table. Clip and
 * Validate store a combined status and message from all three. CompareTo orders scenes by time. A
 * small event-args type carrying a light level sits alongside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;

namespace FeatureDynadimmerDualChannel
{
    public class DynadimmerDualChannelScene : Parameter, IComparable
    {
        /// <summary>
        /// Keyed by the schedule parameter names; holds the same objects as the three fields below,
        /// so changes through either are seen by both.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        private readonly Parameter<DateTime> _time;
        private readonly Parameter<int> _dimLevel;
        private readonly Parameter<int> _fadeTime;

        #region class interface
        public DynadimmerDualChannelScene(DynadimExtendedFadeTime exFadeTime = DynadimExtendedFadeTime.Off)
            :base(Strings.LocalizedText04, "")
        {
            _time = new Parameter<DateTime>(DynadimmerDualChannelParameters.ScheduleTime);
            _fadeTime = new Parameter<int>(DynadimmerDualChannelParameters.ScheduleFade);
            _dimLevel = new Parameter<int>(DynadimmerDualChannelParameters.ScheduleLevel);
            // Must run after the three fields are assigned, or the table would hold nulls; Add
            // throws on a duplicate key, so it runs once per instance.
            Init();

            // Set up the scene dependent validation rules
            _time.Max = ParameterValidationRules.DateTimeEndOfDayValidator;
            _time.Min = ParameterValidationRules.DateTimeSysStartup;
            // Extended fade time widens the allowed range to the full byte span, 0 to 255, instead
            // of stopping at FadeTimeMax.
            if (exFadeTime == DynadimExtendedFadeTime.Off)
            {
                _fadeTime.Min = 0;
                _fadeTime.Max = ParameterValidationRules.FadeTimeMax;
            } 
            else
            {
                _fadeTime.Min = byte.MinValue;
                _fadeTime.Max = byte.MaxValue;
            }
            _dimLevel.Min = 0;
            _dimLevel.Max = ParameterValidationRules.DimLevelMax;
        }

        public DynadimmerDualChannelScene(DynadimmerDualChannelScene scene) : base(scene.Name, scene.ReadableName)
        {
            // The clones returned by the source's parameters become this scene's own parameters,
            // together with the source's status and message.
            _time = (Parameter<DateTime>)scene.Time.Clone();
            _fadeTime = (Parameter<int>)scene.FadeTime.Clone();
            _dimLevel = (Parameter<int>)scene.DimLevel.Clone();
            _message = scene.StatusMessage;
            _status = scene.Status;

            Init();
        }
#endregion

        #region public
        public Parameter<DateTime> Time => _time;
        public Parameter<int> DimLevel => _dimLevel;
        public Parameter<int> FadeTime => _fadeTime;

        /// <summary>
        /// ANDs every registered parameter's validity, so one invalid parameter makes the whole
        /// scene invalid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                bool result = true;

                foreach (Parameter parameter in _parameters.Values)
                    result &= parameter.IsValid;

                return result;
            }
        }

        public override string ToString()
        {
            string result = string.Empty;

            // Lines come out in the order fade time, time, dim level, each as name, looked-up
            // separator, value.
            result += string.Format(FadeTime.Name + EmbeddedResources.LookupString(18117) + FadeTime.Value + Environment.NewLine);
            result += string.Format(Time.Name + EmbeddedResources.LookupString(18117) + Time.Value + Environment.NewLine);
            result += string.Format(DimLevel.Name + EmbeddedResources.LookupString(18117) + DimLevel.Value + Environment.NewLine);

            return result;
        }

        /// <summary>
        /// Copies values into the existing parameter objects, so the table entries stay the same; a
        /// non-scene argument throws on the cast.
        /// </summary>
        public override void Copy(Parameter other)
        {
            DynadimmerDualChannelScene scene = (DynadimmerDualChannelScene)other;

            _time.Copy(scene.Time);
            _fadeTime.Copy(scene.FadeTime);
            _dimLevel.Copy(scene.DimLevel);
        }

        public override Object Clone()        // implements ICloneabel
        {
            return (Object)new DynadimmerDualChannelScene(this);
        }

        /// <summary>
        /// Returns false for anything that is not a scene, otherwise compares each parameter with
        /// the one under the same key in the other scene.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            DynadimmerDualChannelScene scene = other as DynadimmerDualChannelScene;
            if (scene == null)
                return false;

            bool result = true;

            foreach (KeyValuePair<string, Parameter> item in _parameters)
                result &= item.Value.Equals(scene._parameters[item.Key]);

            return result;
        }

        /// <summary>
        ///     Method <c>CompareTo</c> implements IComparable interface
        /// </summary>
        public int CompareTo(object obj)
        {
            // Orders by time only. For example, this at 08:00 against another at 10:00 gives -1,
            // so this sorts first; equal times give 0.
            DynadimmerDualChannelScene scene = (DynadimmerDualChannelScene)obj;

            return (scene.Time.Value > this.Time.Value) ? -1 :
                (scene.Time.Value < this.Time.Value) ? 1 : 0;
        }

        /// <summary>
        /// The schedule time is only validated, never clamped, while fade and level are clipped
        /// into range; all three still feed the combined status.
        /// </summary>
        public override void Clip()
        {
            List<Parameter> parameter_list = new List<Parameter>();

            foreach (KeyValuePair<string, Parameter> parameter in _parameters)
            {
                if (parameter.Key != DynadimmerDualChannelParameters.ScheduleTime)
                {
                    parameter.Value.Clip();
                    parameter_list.Add(parameter.Value);
                }
                else
                {
                    parameter.Value.Validate();
                    parameter_list.Add(parameter.Value);
                }
            }

            _status = ViewModelUtility.GetCombinedStatus(parameter_list, ref _message);
        }

        public override void Validate()
        {
            foreach (Parameter parameter in _parameters.Values)
                parameter.Validate();

            // Stores a status and message derived from all three parameters after each has
            // validated itself.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            // Each parameter contributes one entry under this scene's readable name.
            SerializedFeatureItemData result = new SerializedFeatureItemData(ReadableName);

            foreach (Parameter parameter in _parameters.Values)
                result.ItemValues.Add(parameter.Serialize());

            return result;
        }
#endregion

        #region private
        private void Init()
        {
            // Add parameters to the collection of keyword specific parameters for easy access
            _parameters.Add(DynadimmerDualChannelParameters.ScheduleTime, _time);
            _parameters.Add(DynadimmerDualChannelParameters.ScheduleFade, _fadeTime);
            _parameters.Add(DynadimmerDualChannelParameters.ScheduleLevel, _dimLevel);
        }

        /// <summary>
        /// Exposes the live table, not a copy, so callers see and affect the same parameters.
        /// </summary>
        internal Dictionary<string, Parameter> ParameterTable => _parameters;
        #endregion
    }

    public class DemoEventArgs : EventArgs
    {
        /// <summary>
        /// Light level carried with the event.
        /// </summary>
        public int LightLevel { get; set; }
    }



}
