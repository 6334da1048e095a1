namespace Utility
{
    /// <summary>
    /// Keys of the Occupancy Daylight feature.
    /// </summary>
    public class OccupancyDaylight : BaseFeatures, IFeatures
    {
        public string FeatureId => "OccupancyDaylight";
        public string LongName => "Occupancy Daylight";
        public string ShortName => "Occupancy Daylight";
        public string OccAutoTimeDisplayLongName => "Occ Auto Time";
        public string Values => "Values";
        public string HoldTime => "HoldTime";
        public string BackgroundLightLevel => "BackgroundLightLevel";
        public string GraceFading => "GraceFading";
        public string LedIndicator => "LedIndicator";
        public string Occupancy => "Occupancy";
        public string DaylightBasedControl => "DaylightBasedControl";
        public string OccupancyMode => "OccupancyMode";
        public string EcoLevel => "EcoLevel";
        public string ProlongTime => "ProlongTime";
    }
}
