/*
 * Wraps a parameter so it reports a fixed disabled value and ignores writes until
 * SetHasParameter(true) marks it present; stop-dim and shutdown use it with 255 as that value.
 */
using FeatureGenerics.ViewModel;
using System;

namespace FeatureDriverTemperatureProtection
{
    public class DynamicVisibilityParameter<T>
        : Parameter<T> where T : IComparable, IEquatable<T>
    {
        private readonly T _disabledValue;

        private bool _hasParameter;

        public DynamicVisibilityParameter(string valueName, string readableValueName, T disabledValue)
            : base(valueName, readableValueName)
        {
            _disabledValue = disabledValue;
        }

        public override T Value
        {
            get => _hasParameter ? base.Value : _disabledValue;
            set
            {
                // Writes made while absent are lost, so SetHasParameter must come before values
                // are loaded.
                if (_hasParameter)
                {
                    base.Value = value;
                }
            }
        }

        public void SetHasParameter(bool hasParameter)
        {
            _hasParameter = hasParameter;
        }
    }
}
