namespace Utility
{
    /// <summary>
    /// Keys of the Coded Mains Receiver feature.
    /// </summary>
    public class CodedMainsReceiverFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "CodedMainsReceiver";
        public string LongName => "Coded Mains Receiver";
        public string ShortName => "Coded Mains Receiver";
        public string ControlOutput => "ControlOutput";
        public string GetControlOutputDisplayLongName() => "Control Output";
    }
}
