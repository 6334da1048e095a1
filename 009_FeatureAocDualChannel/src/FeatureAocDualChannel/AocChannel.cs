using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureAocDualChannel
{
    /// <summary>
    /// One channel current, wrapped so it can sit in a container parameter and report its own
    /// status and changes.
    /// </summary>
    public class AocChannel : Parameter
    {
        private readonly Parameter<int> _channel;

        public AocChannel(int minValue, int maxValue, int value) : base(AocDualChannelParameters.AocChannel, "")
        {
            _channel = new Parameter<int>(AocDualChannelParameters.AocChannel) { Min = minValue, Max = maxValue, Value = value };
            _channel.ParameterChanged += HandleParameterChanged;
        }

        private AocChannel(AocChannel other) : base(other.Name, other.ReadableName)
        {
            _channel = (Parameter<int>)other.Channel.Clone();
            _channel.ParameterChanged += HandleParameterChanged;
            _status = other.Status;
            _message = other.StatusMessage;
        }

        public Parameter<int> Channel => _channel;

        public override bool IsValid => Channel.IsValid;

        public override object Clone()
        {
            return new AocChannel(this);
        }

        public override void Clip()
        {
            Channel.Clip();
            _status = ViewModelUtility.GetCombinedStatus(new List<Parameter> { Channel }, ref _message);
        }

        public override void Validate()
        {
            Channel.Validate();
            _status = ViewModelUtility.GetCombinedStatus(new List<Parameter> { Channel }, ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            return Channel.Serialize();
        }

        public override void Copy(Parameter other)
        {
            if (other is AocChannel channel)
            {
                Channel.Copy(channel.Channel);
            }
        }

        public override bool Equals(Parameter other)
        {
            return other is AocChannel channel && Channel.Equals(channel.Channel);
        }

        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
        }
    }
}
