using System;

namespace Utility.Types
{
    /// <summary>
    /// <para>A position on a circle, sphere, or ellipsoid, relative to a fixed center
    /// and a reference direction.</para>
    /// </summary>
    public class PolarCoordinate
    {
        /// <summary>
        /// Initializes a new polar coordinate with the following 
        /// values for the components of the coordinates.
        /// </summary>
        public PolarCoordinate(decimal degrees, decimal minutes, decimal seconds)
        {
            Degrees = degrees;
            Minutes = minutes;
            Seconds = seconds;
        }

        /// <summary>
        /// Provides the degree portion of the coordinate.
        /// </summary>
        public decimal Degrees { get; set; }

        /// <summary>
        /// Provides the minutes portion of the coordinate.
        /// </summary>
        public decimal Minutes { get; set; }

        /// <summary>
        /// Provides the seconds portion of the coordinate.
        /// </summary>
        public decimal Seconds { get; set; }

        /// <summary>
        /// Converts the polar coordinate to a single decimal value.
        /// </summary>
        public decimal ToSingleDecimal()
        {
            if (Minutes < 0)
                throw new InvalidOperationException("Minutes cannot be negative");
            if (Seconds < 0)
                throw new InvalidOperationException("Seconds cannot be negative");
            return (Degrees < 0) 
                ? Degrees - Minutes / new decimal(60) - Seconds / new decimal(3600)
                : Degrees + Minutes / new decimal(60) + Seconds / new decimal(3600);
        }
    }
}
