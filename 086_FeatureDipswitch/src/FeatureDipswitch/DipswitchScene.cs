/*
 * Holds eight integer dipswitch settings as one scene parameter, so the group can be checked,
 * copied, compared and serialized as a unit. Each setting lives in its own field and is also
 * registered in a name-keyed map. The map drives the group-wide loops in IsValid, Equals, Clip,
 * Validate and Serialize, while Copy and the copy constructor work through the fields. Clip and
 * Validate first act on every setting, then fold all results into the scene's own status and
 * message.
 */
namespace FeatureDipswitch
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using FeatureGenerics.ViewModel;

    // Represent a collection(scene) of dipswitch parameters
    public class DipswitchScene : Parameter
    {
        /// <summary>
        /// Holds the same eight objects as the fields below, keyed by the DipswitchParameters
        /// names. It is filled only by AddParameters, so a field and its map entry refer to one
        /// object, and a change made through either is seen by both.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters;
        /// <summary>
        /// Settings 0 to 7 share one Min and Max, but each has its own default.
        /// </summary>
        private readonly Parameter<int> _current_Dipswitch_Setting_0;
        private readonly Parameter<int> _current_Dipswitch_Setting_1;
        private readonly Parameter<int> _current_Dipswitch_Setting_2;
        private readonly Parameter<int> _current_Dipswitch_Setting_3;
        private readonly Parameter<int> _current_Dipswitch_Setting_4;
        private readonly Parameter<int> _current_Dipswitch_Setting_5;
        private readonly Parameter<int> _current_Dipswitch_Setting_6;
        private readonly Parameter<int> _current_Dipswitch_Setting_7;

        /// <summary>
        /// All eight settings get the same range and start at their own default. Example: (0, 1, 1,
        /// 0, 0, 0, 0, 0, 0, 0) yields setting 0 at 1 and the other seven at 0, each limited to
        /// 0..1. The defaults are not checked against the range here.
        /// </summary>
        public DipswitchScene(int MinValue, int MaxValue,
            int defCurSet0, int defCurSet1, int defCurSet2, int defCurSet3,
            int defCurSet4, int defCurSet5, int defCurSet6, int defCurSet7)
            : base(Strings.LocalizedString01, "")
        {
            _parameters = new Dictionary<string, Parameter>();

            _current_Dipswitch_Setting_0 = new Parameter<int>("") { Min = MinValue, Max = MaxValue, Default = defCurSet0, Value = defCurSet0 };
            _current_Dipswitch_Setting_1 = new Parameter<int>("") { Min = MinValue, Max = MaxValue, Default = defCurSet1, Value = defCurSet1 };
            _current_Dipswitch_Setting_2 = new Parameter<int>("") { Min = MinValue, Max = MaxValue, Default = defCurSet2, Value = defCurSet2 };
            _current_Dipswitch_Setting_3 = new Parameter<int>("") { Min = MinValue, Max = MaxValue, Default = defCurSet3, Value = defCurSet3 };
            _current_Dipswitch_Setting_4 = new Parameter<int>("") { Min = MinValue, Max = MaxValue, Default = defCurSet4, Value = defCurSet4 };
            _current_Dipswitch_Setting_5 = new Parameter<int>("") { Min = MinValue, Max = MaxValue, Default = defCurSet5, Value = defCurSet5 };
            _current_Dipswitch_Setting_6 = new Parameter<int>("") { Min = MinValue, Max = MaxValue, Default = defCurSet6, Value = defCurSet6 };
            _current_Dipswitch_Setting_7 = new Parameter<int>("") { Min = MinValue, Max = MaxValue, Default = defCurSet7, Value = defCurSet7 };

            // Must run after all eight fields are set, or the map would hold nulls.
            AddParameters();
        }

        // Copy constructor
        public DipswitchScene(DipswitchScene setting)
            : base(Strings.LocalizedString01, "")
        {
            // The new scene holds what each source setting's Clone returns, never the source's
            // fields themselves, and builds its own map over them. The cast throws
            // InvalidCastException if a Clone result is not a Parameter<int>.
            _parameters = new Dictionary<string, Parameter>();
           
            _current_Dipswitch_Setting_0 = (Parameter<int>)setting.Current_Dipswitch_Setting_0.Clone();
            _current_Dipswitch_Setting_1 = (Parameter<int>)setting.Current_Dipswitch_Setting_1.Clone();
            _current_Dipswitch_Setting_2 = (Parameter<int>)setting.Current_Dipswitch_Setting_2.Clone();
            _current_Dipswitch_Setting_3 = (Parameter<int>)setting.Current_Dipswitch_Setting_3.Clone();
            _current_Dipswitch_Setting_4 = (Parameter<int>)setting.Current_Dipswitch_Setting_4.Clone();
            _current_Dipswitch_Setting_5 = (Parameter<int>)setting.Current_Dipswitch_Setting_5.Clone();
            _current_Dipswitch_Setting_6 = (Parameter<int>)setting.Current_Dipswitch_Setting_6.Clone();
            _current_Dipswitch_Setting_7 = (Parameter<int>)setting.Current_Dipswitch_Setting_7.Clone();

            AddParameters();
        }

        public Parameter<int> Current_Dipswitch_Setting_0
        {
            get { return _current_Dipswitch_Setting_0; }
        }

        public Parameter<int> Current_Dipswitch_Setting_1
        {
            get { return _current_Dipswitch_Setting_1; }
        }

        public Parameter<int> Current_Dipswitch_Setting_2
        {
            get { return _current_Dipswitch_Setting_2; }
        }

        public Parameter<int> Current_Dipswitch_Setting_3
        {
            get { return _current_Dipswitch_Setting_3; }
        }

        public Parameter<int> Current_Dipswitch_Setting_4
        {
            get { return _current_Dipswitch_Setting_4; }
        }

        public Parameter<int> Current_Dipswitch_Setting_5
        {
            get { return _current_Dipswitch_Setting_5; }
        }

        public Parameter<int> Current_Dipswitch_Setting_6
        {
            get { return _current_Dipswitch_Setting_6; }
        }

        public Parameter<int> Current_Dipswitch_Setting_7
        {
            get { return _current_Dipswitch_Setting_7; }
        }

        /// <summary>
        /// Checks settings in map order and stops at the first invalid one. Example: if setting 2
        /// is invalid, the loop reads settings 0, 1 and 2, then breaks and returns false.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                bool valid = true;

                foreach (Parameter parameter in _parameters.Values)
                {
                    if (valid)
                        valid = parameter.IsValid;
                    else
                        break;
                }

                return valid;
            }
        }

        // Internal access
        internal Dictionary<string, Parameter> ParameterMap { get { return _parameters; } }

        /// <summary>
        /// The cast throws InvalidCastException when other is not a DipswitchScene. Only the eight
        /// settings are copied; the scene's status and message keep their old values until Clip or
        /// Validate runs.
        /// </summary>
        public override void Copy(Parameter other)
        {
            DipswitchScene scene = (DipswitchScene)other;
            _current_Dipswitch_Setting_0.Copy(scene.Current_Dipswitch_Setting_0);
            _current_Dipswitch_Setting_1.Copy(scene.Current_Dipswitch_Setting_1);
            _current_Dipswitch_Setting_2.Copy(scene.Current_Dipswitch_Setting_2);
            _current_Dipswitch_Setting_3.Copy(scene.Current_Dipswitch_Setting_3);
            _current_Dipswitch_Setting_4.Copy(scene.Current_Dipswitch_Setting_4);
            _current_Dipswitch_Setting_5.Copy(scene.Current_Dipswitch_Setting_5);
            _current_Dipswitch_Setting_6.Copy(scene.Current_Dipswitch_Setting_6);
            _current_Dipswitch_Setting_7.Copy(scene.Current_Dipswitch_Setting_7);
        }

        /// <summary>
        /// Goes through the copy constructor, so the result has its own map over its own settings.
        /// </summary>
        public override object Clone()
        {
            return new DipswitchScene(this);
        }

        /// <summary>
        /// Returns false for null or any other parameter type. The &amp;= operator keeps calling
        /// Equals on every remaining setting after a mismatch. The key lookup relies on both maps
        /// holding the same keys from AddParameters; a missing key would throw
        /// KeyNotFoundException.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            DipswitchScene scene = other as DipswitchScene;

            if (scene == null)
                return false;

            bool isEqual = true;

            foreach (KeyValuePair<string, Parameter> kvp in _parameters)
            {
                isEqual &= kvp.Value.Equals(scene.ParameterMap[kvp.Key]);
            }

            return isEqual;
        }

        public override void Clip()
        {
            // This calls Clip on each setting, bringing its value into range, and then recomputes
            // the combined status.
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            // The scene's status and message are rebuilt from all eight settings after each one
            // has been clipped, so a call to IsValid or a status read after this reflects the
            // current values.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Works like Clip but calls Validate on each setting, then rebuilds the combined status
        /// and message the same way.
        /// </summary>
        public override void Validate()
        {
            foreach (Parameter parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Writes one entry per setting, in the map's enumeration order, under the scene's readable
        /// name; the map keys are not written.
        /// </summary>
        public override SerializedFeatureItemData Serialize()
        {
            var data = new SerializedFeatureItemData(ReadableName);

            foreach (Parameter parameter in _parameters.Values)
            {
                data.ItemValues.Add(parameter.Serialize());
            }

            return data;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so the eight
        /// DipswitchParameters names must all differ, and a second call on the same scene would
        /// throw at the first key.
        /// </summary>
        private void AddParameters()
        {
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_0, _current_Dipswitch_Setting_0);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_1, _current_Dipswitch_Setting_1);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_2, _current_Dipswitch_Setting_2);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_3, _current_Dipswitch_Setting_3);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_4, _current_Dipswitch_Setting_4);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_5, _current_Dipswitch_Setting_5);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_6, _current_Dipswitch_Setting_6);
            _parameters.Add(DipswitchParameters.Current_Dipswitch_Setting_7, _current_Dipswitch_Setting_7);

        }

    }
}
