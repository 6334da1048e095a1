using Utility.Types;

namespace FeaturesHandler
{
    /// <summary>
    /// The settings of an occupancy sensor that the configuration converter reads: where and in
    /// which time zone it is.
    /// </summary>
    public class Occupancy
    {
        public SunSettings SunSettingStruct { get; set; }
    }

    /// <summary>
    /// A sensor's location (latitude and longitude, each whole and in degrees, minutes and
    /// seconds) and its time zone.
    /// </summary>
    public class SunSettings
    {
        public int? LatitudeDegrees { get; set; }

        public int? LatitudeMinutes { get; set; }

        public int? LatitudeSeconds { get; set; }

        public int? LongitudeDeg { get; set; }

        public int? LongitudeMin { get; set; }

        public int? LongitudeS { get; set; }

        public PolarCoordinate Latitude { get; set; }

        public PolarCoordinate Longitude { get; set; }

        public int? TimeZone { get; set; }

        /// <summary>
        /// The daylight saving difference to UTC; null when the location has none.
        /// </summary>
        public int? DiffBetweenUTC { get; set; }
    }
}
