/*
 * Names a histogram bin by an optional lower and upper bound and compares bins by those bounds.
 */
using System;

namespace FeatureDiagnostics
{
    public class HistogramBinRange : IEquatable<HistogramBinRange>
    {
        internal int? LowerBound { get; set; }
        internal int? UpperBound { get; set; }

        public HistogramBinRange(int? lowerBound, int? upperBound)
        {
            LowerBound = lowerBound;
            UpperBound = upperBound;
        }

        public bool Equals(HistogramBinRange other)
        {
            if (ReferenceEquals(other, null))
                return false;

            // Lifted nullable comparison: (null, 5) equals (null, 5) but not (0, 5).
            return this.LowerBound == other.LowerBound && this.UpperBound == other.UpperBound;
        }
    }
}
