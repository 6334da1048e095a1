using System.Xml.Serialization;

namespace FeaturesHandler.FileHandler
{
    /// <summary>
    /// Model class to store CL Pwm offsets
    /// </summary>
    public class PwmOffsetFrom
    {
        /// <summary>
        /// Each value is a signed 16-bit offset, so it ranges from -32768 to 32767.
        /// </summary>
        public short PwmOffsetToM1 { get; set; }
        public short PwmOffsetToMh { get; set; }
        /// <summary>
        /// The Pz target fills the Zero field of a view model row.
        /// </summary>
        public short PwmOffsetToPz { get; set; }
        public short PwmOffsetToPh { get; set; }
        public short PwmOffsetToP1 { get; set; }
    }
}
