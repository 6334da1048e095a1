/*
 * Supplies default data for the ZTV output view model: a byte-keyed table of curve names and a
 * default list of (byte, volts) pairs. Both properties are expression-bodied, so each read builds
 * a new collection, and a caller can change its copy without affecting later reads.
 */
using System;
using System.Collections.Generic;

namespace FeatureSrBridgeZtvOutput
{
    public static class SrBridgeZtvOutputViewModelDefaults
    {
        public static Dictionary<byte, string> ZtvCurves => new Dictionary<byte, string>
            {
                { 0, "10 volts" },
                { 1, "THSI 734" },
                { 3, "MIL-STD-850C" },
                { 11, "Turtle Curve" },
                { 2, "ATON BLAST" }
            };

        /// <summary>
        /// The values are in volts at the scale UserSpecifiedCurve's (byte, double) constructor
        /// expects: 9.960 / 0.1 = 99.6 rounds to 100, its output-voltage maximum.
        /// </summary>
        public static List<Tuple<byte, double>> DefaultUserSelectedCurve => new List<Tuple<byte, double>>
        {
            new Tuple<byte, double>(1, 0.999),
            new Tuple<byte, double>(12, 9.960),
            new Tuple<byte, double>(13, 9.911),
            new Tuple<byte, double>(8, 9.852),
            new Tuple<byte, double>(14, 9.783),
            new Tuple<byte, double>(15, 9.704),
            new Tuple<byte, double>(16, 9.617),
            new Tuple<byte, double>(17, 9.520),
            new Tuple<byte, double>(18, 9.417),
            new Tuple<byte, double>(19, 9.307),
            new Tuple<byte, double>(20, 9.192),
            new Tuple<byte, double>(21, 9.072),
            new Tuple<byte, double>(22, 8.950),
            new Tuple<byte, double>(23, 8.827),
            new Tuple<byte, double>(24, 8.704),
            new Tuple<byte, double>(25, 8.583),
            new Tuple<byte, double>(26, 8.466),
            new Tuple<byte, double>(27, 8.355),
            new Tuple<byte, double>(10, 0.205)
        };
    }
}
