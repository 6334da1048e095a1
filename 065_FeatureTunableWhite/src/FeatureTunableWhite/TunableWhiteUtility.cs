/*
 * Computes settings for mixing two LED channels, cool and warm. It converts between output and
 * lumens through an efficacy ratio (rated lumens over rated current) and clamps per-channel
 * minimum and maximum limits. It also builds a table that maps stepped duty cycles to a rounded
 * DeciMirek value. To build the table, it first gets the cool and warm chromaticity points from a
 * view model, either scaled from stored integer coordinates or interpolated from a static
 * temperature reference table. For each step it then mixes the two points, fits a temperature to
 * the mix and scales the reciprocal of that temperature. No mutable state is shared; the reference
 * table is only read after static initialization.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Feature.Helpers;

namespace FeatureTunableWhite
{
    public static class TunableWhiteUtility
    {
        /// <summary>
        /// One row of the duty-cycle table: a 1-based step number, the duty cycle used for that
        /// step, and the DeciMirek value computed from the mixed chromaticity.
        /// </summary>
        public struct DutyCycleTc
        {
            public int Point { get; set; }
            public byte DutyCycle { get; set; }
            public ushort DeciMirek { get; set; }
        }
    
        /// <summary>
        /// Chromaticity coordinates for one reference color temperature; the temperature is stored
        /// again so that interpolation can read it from the value alone.
        /// </summary>
        private struct ReferencePoint
        {
            public int ColorTemperature { get; set; }
            public double X { get; set; }
            public double Y { get; set; }
        }
        /// <summary>
        /// Each entry's key equals its ColorTemperature, so a value found by key or by enumeration
        /// gives the same temperature. All numbers come from CodeMap. The keys' minimum and maximum
        /// set the range that interpolation accepts.
        /// </summary>
        private static readonly Dictionary<int, ReferencePoint> _tcReferenceTable = new Dictionary<int, ReferencePoint>
        {
            {CodeMap.qu(105), new ReferencePoint {ColorTemperature = CodeMap.qu(105), X = CodeMap.yb(11), Y = CodeMap.yb(12)}},
            {CodeMap.qu(113), new ReferencePoint {ColorTemperature = CodeMap.qu(113), X = CodeMap.yb(13), Y = CodeMap.yb(14)}},
            {CodeMap.qu(114), new ReferencePoint {ColorTemperature = CodeMap.qu(114), X = CodeMap.yb(15), Y = CodeMap.yb(16)}},
            {CodeMap.qu(115), new ReferencePoint {ColorTemperature = CodeMap.qu(115), X = CodeMap.yb(17), Y = CodeMap.yb(18)}},
            {CodeMap.qu(116), new ReferencePoint {ColorTemperature = CodeMap.qu(116), X = CodeMap.yb(19), Y = CodeMap.yb(20)}},
            {CodeMap.qu(117), new ReferencePoint {ColorTemperature = CodeMap.qu(117), X = CodeMap.yb(21), Y = CodeMap.yb(22)}},
            {CodeMap.qu(107), new ReferencePoint {ColorTemperature = CodeMap.qu(107), X = CodeMap.yb(23), Y = CodeMap.yb(24)}},
            {CodeMap.qu(118), new ReferencePoint {ColorTemperature = CodeMap.qu(118), X = CodeMap.yb(25), Y = CodeMap.yb(26)}},
            {CodeMap.qu(119), new ReferencePoint {ColorTemperature = CodeMap.qu(119), X = CodeMap.yb(27), Y = CodeMap.yb(28)}},
            {CodeMap.qu(120), new ReferencePoint {ColorTemperature = CodeMap.qu(120), X = CodeMap.yb(29), Y = CodeMap.yb(30)}},
            {CodeMap.qu(121), new ReferencePoint {ColorTemperature = CodeMap.qu(121), X = CodeMap.yb(31), Y = CodeMap.yb(32)}},
            {CodeMap.qu(122), new ReferencePoint {ColorTemperature = CodeMap.qu(122), X = CodeMap.yb(33), Y = CodeMap.yb(34)}},
            {CodeMap.qu(123), new ReferencePoint {ColorTemperature = CodeMap.qu(123), X = CodeMap.yb(35), Y = CodeMap.yb(36)}},
            {CodeMap.qu(124), new ReferencePoint {ColorTemperature = CodeMap.qu(124), X = CodeMap.yb(37), Y = CodeMap.yb(38)}},
            {CodeMap.qu(125), new ReferencePoint {ColorTemperature = CodeMap.qu(125), X = CodeMap.yb(39), Y = CodeMap.yb(40)}},
            {CodeMap.qu(126), new ReferencePoint {ColorTemperature = CodeMap.qu(126), X = CodeMap.yb(41), Y = CodeMap.yb(42)}},
            {CodeMap.qu(127), new ReferencePoint {ColorTemperature = CodeMap.qu(127), X = CodeMap.yb(43), Y = CodeMap.yb(44)}},
            {CodeMap.qu(128), new ReferencePoint {ColorTemperature = CodeMap.qu(128), X = CodeMap.yb(45), Y = CodeMap.yb(46)}},
            {CodeMap.qu(129), new ReferencePoint {ColorTemperature = CodeMap.qu(129), X = CodeMap.yb(47), Y = CodeMap.yb(48)}},
            {CodeMap.qu(130), new ReferencePoint {ColorTemperature = CodeMap.qu(130), X = CodeMap.yb(49), Y = CodeMap.yb(50)}},
            {CodeMap.qu(131), new ReferencePoint {ColorTemperature = CodeMap.qu(131), X = CodeMap.yb(51), Y = CodeMap.yb(52)}},
            {CodeMap.qu(132), new ReferencePoint {ColorTemperature = CodeMap.qu(132), X = CodeMap.yb(53), Y = CodeMap.yb(54)}},
            {CodeMap.qu(133), new ReferencePoint {ColorTemperature = CodeMap.qu(133), X = CodeMap.yb(55), Y = CodeMap.yb(56)}},
            {CodeMap.qu(134), new ReferencePoint {ColorTemperature = CodeMap.qu(134), X = CodeMap.yb(57), Y = CodeMap.yb(58)}},
            {CodeMap.qu(135), new ReferencePoint {ColorTemperature = CodeMap.qu(135), X = CodeMap.yb(59), Y = CodeMap.yb(60)}},
            {CodeMap.qu(136), new ReferencePoint {ColorTemperature = CodeMap.qu(136), X = CodeMap.yb(61), Y = CodeMap.yb(62)}},
            {CodeMap.qu(108), new ReferencePoint {ColorTemperature = CodeMap.qu(108), X = CodeMap.yb(63), Y = CodeMap.yb(64)}},
            {CodeMap.qu(137), new ReferencePoint {ColorTemperature = CodeMap.qu(137), X = CodeMap.yb(65), Y = CodeMap.yb(66)}},
            {CodeMap.qu(138), new ReferencePoint {ColorTemperature = CodeMap.qu(138), X = CodeMap.yb(67), Y = CodeMap.yb(68)}},
            {CodeMap.qu(106), new ReferencePoint {ColorTemperature = CodeMap.qu(106), X = CodeMap.yb(69), Y = CodeMap.yb(70)}}
        };

        /// <summary>
        /// Returns the x coordinate for a temperature, exact for a table key and linearly
        /// interpolated otherwise; out-of-range temperatures throw from
        /// DetermineTwoNearestTcReferences.
        /// </summary>
        public static double ApproximateX(int tc)
        {
            // The two local selectors tell the shared interpolation routine to read X from a
            // single point and from a pair of points.
            double SelectX(ReferencePoint point) => point.X;

            Tuple<double, double> SelectPairX(ReferencePoint point1, ReferencePoint point2) => new Tuple<double, double>(point1.X, point2.X);

            return CalculateDetailsFromTc(tc, SelectX, SelectPairX);
        }

        /// <summary>
        /// Same as ApproximateX, but it reads the Y coordinate, so both coordinates for one
        /// temperature use the same bracketing entries.
        /// </summary>
        public static double ApproximateY(int tc)
        {
            double SelectY(ReferencePoint point) => point.Y;

            Tuple<double, double> SelectPairY(ReferencePoint point1, ReferencePoint point2) => new Tuple<double, double>(point1.Y, point2.Y);

            return CalculateDetailsFromTc(tc, SelectY, SelectPairY);
        }
        
        /// <summary>
        /// Maps a chromaticity point to a temperature: n is a ratio of offsets from fixed x and y
        /// values. The result is a sum of two powers of n, a linear term in n and a constant, with
        /// every coefficient and exponent taken from CodeMap.yb.
        /// </summary>
        public static double ColorTemperatureApproximation(double x, double y)
        {
            var n = (x - CodeMap.yb(0)) / (CodeMap.yb(1) - y);

            return CodeMap.yb(2) * Math.Pow(n, CodeMap.yb(3)) +
                CodeMap.yb(4) * Math.Pow(n, CodeMap.yb(5)) +
                CodeMap.yb(6) * n +
                CodeMap.yb(7);
        }
        
        /// <summary>
        /// Builds qu(29) rows. For each row, the view model supplies the cool and warm points and
        /// the two efficacies, the duty cycle is stepped, and CalculateDutyCycle turns that duty
        /// cycle into a DeciMirek value.
        /// </summary>
        public static List<DutyCycleTc> CalculateDutyCycleTcTable(TunableWhiteViewModelData viewModel)
        {
            var dutyCycleTcTable = new List<DutyCycleTc>(CodeMap.qu(29));

            // Throws ArgumentException before any row is built if the configuration method is
            // neither chromaticity coordinates nor color temperature.
            GetLedSpecifications(viewModel, out var coolX, out var coolY, out var warmX, out var warmY);

            for (var points = 0; points < CodeMap.qu(29); points++)
            {
                var dutyCycleTc = new DutyCycleTc();

                dutyCycleTc.Point = points + 1;
                // The duty cycle starts at qu(7) and drops by qu(13) per step, then is cast to
                // byte; Point is the 1-based step number.
                dutyCycleTc.DutyCycle = (byte)(CodeMap.qu(7) - (points * CodeMap.qu(13)));
                dutyCycleTc.DeciMirek = CalculateDutyCycle(dutyCycleTc.DutyCycle, coolX, coolY, warmX, warmY,
                    Efficacy(viewModel.CoolRatedLm.Value, viewModel.CoolRatedCurrent.Value),
                    Efficacy(viewModel.WarmRatedLm.Value, viewModel.WarmRatedCurrent.Value));

                dutyCycleTcTable.Add(dutyCycleTc);
            }

            return dutyCycleTcTable;
        }
        
        /// <summary>
        /// Same algorithm as the other overload, for the view model type without the DALI209
        /// suffix; both must change together to keep identical tables.
        /// </summary>
        public static List<DutyCycleTc> CalculateDutyCycleTcTable(TunableWhiteWithoutDALI209ViewModelData viewModel)
        {
            var dutyCycleTcTable = new List<DutyCycleTc>(CodeMap.qu(29));

            GetLedSpecifications(viewModel, out var coolX, out var coolY, out var warmX, out var warmY);

            for (var points = 0; points < CodeMap.qu(29); points++)
            {
                var dutyCycleTc = new DutyCycleTc();

                dutyCycleTc.Point = points + 1;
                dutyCycleTc.DutyCycle = (byte)(CodeMap.qu(7) - (points * CodeMap.qu(13)));
                dutyCycleTc.DeciMirek = CalculateDutyCycle(dutyCycleTc.DutyCycle, coolX, coolY, warmX, warmY,
                    Efficacy(viewModel.CoolRatedLm.Value, viewModel.CoolRatedCurrent.Value),
                    Efficacy(viewModel.WarmRatedLm.Value, viewModel.WarmRatedCurrent.Value));

                dutyCycleTcTable.Add(dutyCycleTc);
            }

            return dutyCycleTcTable;
        }

        /// <summary>
        /// Lumens for a given output: output times efficacy, so 350 with 800 rated lumens at 400
        /// rated current gives 350 * 2.0 = 700.
        /// </summary>
        public static double WarmLedLm(ushort warmLedAoc, ushort warmRatedLm, ushort warmRatedCurrent)
        {
            return warmLedAoc * Efficacy(warmRatedLm, warmRatedCurrent);
        }

        public static double CoolLedLm(ushort coolLedAoc, ushort coolRatedLm, ushort coolRatedCurrent)
        {
            return coolLedAoc * Efficacy(coolRatedLm, coolRatedCurrent);
        }

        /// <summary>
        /// Inverse of WarmLedLm: lumens divided by efficacy, so 700 lumens at efficacy 2.0 gives
        /// 350.
        /// </summary>
        public static double WarmLedAoc(ushort warmLedLm, ushort warmRatedLm, ushort warmRatedCurrent)
        {
            return warmLedLm / Efficacy(warmRatedLm, warmRatedCurrent);
        }

        /// <summary>
        /// Scales the driver minimum by eff2/eff1 but never goes below it. For example, minimum 100
        /// with eff1 2 and eff2 3 gives 150; if the ratio is below 1 the result stays 100. The cast
        /// to ushort truncates fractions.
        /// </summary>
        public static ushort CoolAocMin(ushort driverAocMin, double eff1, double eff2)
        {
            return (ushort)Math.Max(driverAocMin * (eff2 / eff1), driverAocMin);
        }

        /// <summary>
        /// Scales the driver maximum by eff2/eff1 but never exceeds it. For example, maximum 1000
        /// with ratio 0.5 gives 500, and a ratio above 1 leaves 1000.
        /// </summary>
        public static ushort CoolAocMax(ushort driverAocMax, double eff1, double eff2)
        {
            return (ushort)Math.Min(driverAocMax * (eff2 / eff1), driverAocMax);
        }

        /// <summary>
        /// Mirror of CoolAocMin with the inverse ratio eff1/eff2, so at most one of the two channel
        /// minimums is raised for a given pair of efficacies.
        /// </summary>
        public static ushort WarmAocMin(ushort driverAocMin, double eff1, double eff2)
        {
            return (ushort)Math.Max(driverAocMin * (eff1 / eff2), driverAocMin);
        }

        public static ushort WarmAocMax(ushort driverAocMax, double eff1, double eff2)
        {
            return (ushort)Math.Min(driverAocMax * (eff1 / eff2), driverAocMax);
        }

        /// <summary>
        /// Integer inputs are divided in floating point, so 800 and 400 give 2.0 rather than an
        /// integer quotient.
        /// </summary>
        public static double Efficacy(int ratedLumen, int ratedCurrent)
        {
            return (double)ratedLumen / ratedCurrent;
        }

        /// <summary>
        /// Returns an exact table value when tc is a key. Otherwise it interpolates linearly
        /// between the two bracketing entries, using the selectors to choose X or Y.
        /// </summary>
        private static double CalculateDetailsFromTc(int tc, Func<ReferencePoint, double> 
            onPointAccess, Func<ReferencePoint, ReferencePoint, Tuple<double, double>> calculateAccess)
        {
            if (_tcReferenceTable.ContainsKey(tc))
            {
                return onPointAccess(_tcReferenceTable[tc]);
            }

            var (point1, point2) = DetermineTwoNearestTcReferences(tc);

            double point1OnX;
            double point2OnX;
            int xP1;
            int xP2;

            (point1OnX, point2OnX) = calculateAccess(point1, point2);
            var coordinate1 = point1;
            xP1 = coordinate1.ColorTemperature;

            var coordinate2 = point2;
            xP2 = coordinate2.ColorTemperature;

            // Straight-line interpolation: with bracketing temperatures 100 and 200 holding 0.5
            // and 0.3, tc 150 yields (0.3 - 0.5) / 100 * 50 + 0.5 = 0.4. The divisor cannot be
            // zero because bracketing keys are distinct.
            return (point2OnX - point1OnX) / (xP2 - xP1) * (tc - xP1) + point1OnX;
        }

        /// <summary>
        /// Treats d1 and cool * (eff2/eff1) as the relative luminances of the first and second
        /// points. It mixes them in tristimulus space, which means weighting each chromaticity by
        /// luminance divided by its y; the expressions below are that weighted mean multiplied
        /// through by y1 * y2.
        /// </summary>
        private static ushort CalculateDutyCycle(double d1, double x1, double y1, double x2, double y2, double eff1,
            double eff2)
        {
            var cool = CodeMap.yb(8) - d1;
            double x = (x1 * y2 * d1 + x2 * y1 * cool * (eff2 / eff1)) / (y2 * d1 + y1 * cool * (eff2 / eff1));
            double y = y1 * y2 * (d1 + cool * (eff2 / eff1)) / (y2 * d1 + y1 * cool * (eff2 / eff1));

            // When both weights are zero the divisions give 0/0, so NaN is caught here and a fixed
            // qu(6) is returned instead of passing NaN on.
            if (double.IsNaN(x) || double.IsNaN(y))
                return (ushort) CodeMap.qu(6);

            var temperature = ColorTemperatureApproximation(x, y);
            // The temperature is inverted and scaled by two CodeMap constants, then rounded to the
            // nearest whole value before the ushort cast.
            var m = CodeMap.yb(9) / temperature;
            var deciMirek = CodeMap.yb(10) * m;

            return (ushort)Math.Round(deciMirek);
        }
        
        /// <summary>
        /// Chromaticity coordinates are stored as integers and divided by XYMultiplyFactor to get
        /// fractional coordinates. In temperature mode each LED's coordinates come from the
        /// reference table via ApproximateX and ApproximateY.
        /// </summary>
        private static void GetLedSpecifications(TunableWhiteViewModelData viewModel, out double coolX, out double coolY, out double warmX, out double warmY)
        {
            switch (viewModel.ConfigurationMethod.Value)
            {
                case (byte)ConfigurationMethod.ChromaticityCoordinates:
                    coolX = (double)viewModel.CoolX.Value / viewModel.XYMultiplyFactor;
                    coolY = (double)viewModel.CoolY.Value / viewModel.XYMultiplyFactor;
                    warmX = (double)viewModel.WarmX.Value / viewModel.XYMultiplyFactor;
                    warmY = (double)viewModel.WarmY.Value / viewModel.XYMultiplyFactor;
                    break;
                case (byte)ConfigurationMethod.ColorTemperature:
                    coolX = ApproximateX(viewModel.TcPhysicalCoolest.Value);
                    coolY = ApproximateY(viewModel.TcPhysicalCoolest.Value);
                    warmX = ApproximateX(viewModel.TcPhysicalWarmest.Value);
                    warmY = ApproximateY(viewModel.TcPhysicalWarmest.Value);
                    break;
                default:
                    throw new ArgumentException(nameof(viewModel));
            }
        }
        
        /// <summary>
        /// Same branches as the other overload, for the view model type without the DALI209 suffix;
        /// keep the two in step.
        /// </summary>
        private static void GetLedSpecifications(TunableWhiteWithoutDALI209ViewModelData viewModel, out double coolX, out double coolY, out double warmX, out double warmY)
        {
            switch (viewModel.ConfigurationMethod.Value)
            {
                case (byte)ConfigurationMethod.ChromaticityCoordinates:
                    coolX = (double)viewModel.CoolX.Value / viewModel.XYMultiplyFactor;
                    coolY = (double)viewModel.CoolY.Value / viewModel.XYMultiplyFactor;
                    warmX = (double)viewModel.WarmX.Value / viewModel.XYMultiplyFactor;
                    warmY = (double)viewModel.WarmY.Value / viewModel.XYMultiplyFactor;
                    break;
                case (byte)ConfigurationMethod.ColorTemperature:
                    coolX = ApproximateX(viewModel.TcPhysicalCoolest.Value);
                    coolY = ApproximateY(viewModel.TcPhysicalCoolest.Value);
                    warmX = ApproximateX(viewModel.TcPhysicalWarmest.Value);
                    warmY = ApproximateY(viewModel.TcPhysicalWarmest.Value);
                    break;
                default:
                    throw new ArgumentException(nameof(viewModel));
            }
        }

        private static (ReferencePoint firstReference, ReferencePoint secondReference) DetermineTwoNearestTcReferences(int tc)
        {
            switch (tc)
            {
                // A temperature below the smallest key or above the largest cannot be bracketed.
                // It throws ArgumentOutOfRangeException with a localized message that gives the
                // allowed range.
                case var Selector when Selector.CompareTo(_tcReferenceTable.Keys.Min()) < 0:
                case var Selector1 when Selector1.CompareTo(_tcReferenceTable.Keys.Max()) > 0:
                {
                    var outOfBoundsValues = string.Format(Strings.LocalizedText11, _tcReferenceTable.Keys.Min(),
                        _tcReferenceTable.Keys.Max());

                    throw new ArgumentOutOfRangeException(nameof(tc), tc, outOfBoundsValues);
                }

                default:
                {
                    // Pairs each entry with the next in enumeration order, so a bracket is found
                    // only if that order ascends by temperature.
                    var referenceList = _tcReferenceTable.Values.ToList();

                    Bounds<int, int> SelectPair(ReferencePoint x, int i)
                    {
                        return new Bounds<int, int>(x.ColorTemperature, referenceList[i + 1].ColorTemperature);
                    }

                    bool IsInRange(Bounds<int, int> x, int i)
                    {
                        if (x.Min < tc)
                            return tc < x.Max;

                        return false;
                    }

                    // The last entry is dropped so referenceList[i + 1] stays in range. The strict
                    // comparisons never match a temperature equal to a key, but callers handle
                    // exact keys first. First returns the lowest bracket that contains tc.
                    var indexFirstReference = referenceList.GetRange(0, referenceList.Count - 1)
                        .Select(SelectPair).Where(IsInRange).First();

                    // The bracket holds temperatures, which are also keys, so both reference
                    // points are looked up again by key.
                    var firstReference = _tcReferenceTable[indexFirstReference.Min];
                    var secondReference = _tcReferenceTable[indexFirstReference.Max];

                    return (firstReference, secondReference);
                }
            }
        }
    }
}
