/*
 * Models a scene as two integer parameters, working hours and dim level, held in a keyed
 * dictionary that the validity, clipping, validation, equality and serialization logic all
 * iterate. Both constructors fill that dictionary through AddParameters, so every scene holds
 * exactly those two entries. Clip and Validate first let each parameter check its own bounds. They
 * then apply the extra rule that working hours be a multiple of the step size, and finally fold
 * all parameter states into the scene's own status. Scenes sort by working hours.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureClo
{
    using System;

    public class CLOScene : Parameter, IComparable
    {
        private readonly int _stepSize;
        /// <summary>
        /// Keyed by the ParameterKeys2 constants; Equals looks up the other scene's parameters
        /// under these same keys.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        private readonly Parameter<int> _workingHours;
        private readonly Parameter<int> _dimLevel;

        public CLOScene(int stepSize, int maxBurningHours, int maxDimLevel) : base(Strings.CloSceneReadableName, string.Empty)
        {
            _workingHours = new Parameter<int>(ParameterKeys2.SecondaryKey);
            _dimLevel = new Parameter<int>(ParameterKeys2.TertiaryKey);
            _workingHours.Min = 1;
            _workingHours.Max = maxBurningHours;
            _stepSize = stepSize;
    
            _dimLevel.Max = maxDimLevel;
            _dimLevel.Min = 1;
            
            AddParameters();
        }

        /// <summary>
        /// Builds a scene from clones of another scene's parameters, using the given step size
        /// rather than the source's; Clone passes its own.
        /// </summary>
        public CLOScene(CLOScene scene, int stepSize) : base(scene.Name, string.Empty)
        {
            _stepSize = stepSize;
            _workingHours = (Parameter<int>)scene.WorkingHours.Clone();
            _dimLevel = (Parameter<int>)scene.DimLevel.Clone();
            AddParameters();
        }

        public Parameter<int> WorkingHours => _workingHours;

        public Parameter<int> DimLevel => _dimLevel;

        public int StepSize => _stepSize;

        public override bool IsValid
        {
            get
            {
                // Every parameter is checked, and the result stays true only when all of them are
                // valid.
                var allParametersAreValid = true;
                foreach (var parameter in _parameters.Values)
                {
                    allParametersAreValid &= parameter.IsValid;
                }

                return allParametersAreValid;
            }
        }

        internal Dictionary<string, Parameter> Parameters => _parameters;

        public override string ToString()
        {
            var description = string.Empty;
            description += string.Format($"{WorkingHours.Name}: {WorkingHours.Value.ToString(CultureInfo.InvariantCulture)}{Environment.NewLine}");
            description += string.Format($"{DimLevel.Name}: {DimLevel.Value.ToString(CultureInfo.InvariantCulture)}{Environment.NewLine}");

            return description;
        }

        public override void Copy(Parameter other)
        {
            // The cast throws InvalidCastException when the argument is not a CLOScene; the step
            // size is not taken over.
            var scene = (CLOScene)other;
            _workingHours.Copy(scene.WorkingHours);
            _dimLevel.Copy(scene.DimLevel);
        }

        public int CompareTo(object obj)
        {
            // Orders by working hours alone, ascending: a scene with 4 hours sorts before one with
            // 8, and equal hours compare as 0 whatever the dim level.
            var scene = (CLOScene)obj;

            if (scene.WorkingHours.Value > _workingHours.Value)
            {
                return -1;
            }

            if (scene.WorkingHours.Value < _workingHours.Value)
            {
                return 1;
            }

            return 0;
        }

        public override object Clone()
        {
            return new CLOScene(this, _stepSize);
        }

        public override bool Equals(Parameter other)
        {
            // The as-cast yields null for any argument that is not a scene, which the next check
            // turns into false.
            var scene = other as CLOScene;

            // If parameter is null, return false.
            if (ReferenceEquals(scene, null))
            {
                return false;
            }
            var equal = true;

            foreach (var parameter in _parameters)
            {
                equal &= parameter.Value.Equals(scene.Parameters[parameter.Key]);
            }
            
            // True only when all parameters match and the step sizes agree.
            return equal ? _stepSize.Equals(scene._stepSize) : false;
        }

        public override bool Equals(object obj)
        {
            var scene = (CLOScene)obj;

            var equal = true;
            foreach (var parameter in _parameters)
            {
                equal &= parameter.Value.Equals(scene.Parameters[parameter.Key]);
            }

            return equal;
        }

        public override int GetHashCode()
        {
            return 1;
        }

        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            // The working hour value entered by the user has to be a multiple of the step size. Otherwise it is rounded
            // to the nearest multiple. If this is not possible, the validation must fail.
            if (_workingHours.Status == ParameterStatus.Valid && _workingHours.Value % _stepSize != 0)
            {
                // Example with step 4, min 1 and max 20: a value of 10 gives quotient 2.5.
                // Math.Round rounds halves to even, giving 2, and the ceiling is 3. Because 12 is
                // within the max and 2 is not below the min, the value becomes 8.
                var quotient = _workingHours.Value / (double)_stepSize;

                var floorOfQuotient = (int)Math.Round(quotient);
                var ceilingOfQuotient = (int)Math.Ceiling(quotient);

                // When the upper multiple would exceed the maximum or the rounded quotient falls
                // below the minimum, the value is left unchanged and revalidated instead.
                if (ceilingOfQuotient * _stepSize > _workingHours.Max || floorOfQuotient < _workingHours.Min)
                {
                    _workingHours.Validate();
                }
                else
                {
                    _workingHours.Value = floorOfQuotient * _stepSize;
                }
            }

            // Recomputed last so the scene's status and message reflect the clipped working hours.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override void Validate()
        {
            // Bounds are checked per parameter first, so the multiple check below only runs on a
            // value that already passed them.
            foreach (var parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            // The working hour value entered by the user has to be a multiple of the step size. Otherwise it is marked invalid.
            if (_workingHours.Status == ParameterStatus.Valid && WorkingHours.Value % _stepSize != 0)
            {
                // Example with step 4: 10 is rejected here while 8 and 12 pass.
                _workingHours.Status = ParameterStatus.Invalid;
                _workingHours.StatusMessage = "Die Verfahrzeit muss ein Vielfaches von " + _stepSize + " sein.";
            }

            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            // One serialized entry per parameter, grouped under the scene's readable name.
            var scene = new SerializedFeatureItemData(ReadableName, string.Empty);
            foreach (var parameter in _parameters.Values)
            {
                scene.ItemValues.Add(parameter.Serialize());
            }

            return scene;
        }

        private void AddParameters()
        {
            // Dictionary.Add throws if a key is already present, so this runs once per instance,
            // from a constructor.
            _parameters.Add(ParameterKeys2.SecondaryKey, _workingHours);
            _parameters.Add(ParameterKeys2.TertiaryKey, _dimLevel);
        }
    }
}
