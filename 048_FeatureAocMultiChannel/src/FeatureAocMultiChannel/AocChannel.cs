/*
 * Wraps a single integer Parameter named "Channel" as a composite parameter. The inner parameter
 * is stored in a dictionary, so Clip and Validate can loop over every child and recompute the
 * combined status and message. Change events from the child are re-raised as a Value change of
 * this parameter. The copy constructor clones the child and carries over the status and message,
 * so a copy does not share the inner parameter with its source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using CommLayer;
using System.Security.Principal;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Scripts;

namespace FeatureAocMultiChannel
{
    public class AocChannel : Parameter
    {
        /// <summary>
        /// Keyed by parameter name; its only entry is _channel.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters;        // all relevant parameters
        private readonly Parameter<int> _channel;

        public AocChannel(int minValue, int maxValue, int value) : base(AocMultiChannelParameters.AocChannel, "")
        {
            _channel = new Parameter<int>(
                AocMultiChannelParameters.AocChannel,
                "")
            { Min = minValue, Max = maxValue, Value = value };

            _parameters = new Dictionary<string, Parameter>
            {
                {AocMultiChannelParameters.AocChannel, _channel},
            };

            // Must run after _parameters is filled, since it subscribes to each dictionary entry.
            RegisterCallbacks();
        }

        public AocChannel(AocChannel other) : base(other.Name, other.ReadableName)
        {
            // Cloned so that later changes to the copy do not reach the source channel.
            _channel = (Parameter<int>)other.Channel.Clone();
            _parameters = new Dictionary<string, Parameter>
            {
                {AocMultiChannelParameters.AocChannel, _channel},
            };

            // Status and message are taken as they are, without running Validate again.
            _status = other.Status;
            RegisterCallbacks();
            _message = other.StatusMessage;
        }

        public Parameter<int> Channel { get { return _channel; } }

        public override bool IsValid
        {
            get { return Channel.IsValid; }
        }

        public override object Clone()
        {
            return new AocChannel(this);
        }

        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }
            // Combines the children's statuses into _status and writes the matching text into
            // _message by reference.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            // Only the inner channel is serialized; this wrapper adds no data of its own.
            return Channel.Serialize();
        }

        public override void Validate()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Validate();
            }
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Ignores a null argument or any non-AocChannel; status and message are not copied.
        /// </summary>
        public override void Copy(Parameter other)
        {
            var otherModeSwitchParameters = other as AocChannel;
            if (otherModeSwitchParameters != null)
            {
                Channel.Copy(otherModeSwitchParameters.Channel);
            }
        }

        public override bool Equals(Parameter other)
        {
            // Null or another Parameter type compares as not equal.
            var otherModeSwitchParameters = other as AocChannel;
            if (otherModeSwitchParameters == null)
            {
                return false;
            }

            return (Channel.Equals(otherModeSwitchParameters.Channel));
        }

        private void HandleParameterChanged(object sender, ParameterChangedEventArgs parameterChangedEventArgs)
        {
            // Any change of the child, whichever field changed, is reported as a Value change.
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
        }

        private void RegisterCallbacks()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged += HandleParameterChanged;
            }
        }

        private void UnregisterCallbacks()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= HandleParameterChanged;
            }
        }
    }
}
