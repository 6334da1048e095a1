/*
 * Describes one NTC choice: its option name, beta value, reference resistance and series resistor.
 * The read-only flag can only be set through the constructor; the other values stay settable
 * afterwards.
 */
namespace FeatureMtpIndoor
{
    public class MtpIndoorResistance
    {
        public MtpIndoorResistance(MTPIndoorViewModelData.NtcOptions name, int betaValue, int resistanceValue, int seriesResistor, bool readOnly)
        {
            Name = name;
            BetaValue = betaValue;
            ResistanceValue = resistanceValue;
            SeriesResistor = seriesResistor;
            ReadOnly = readOnly;
        }

        public MTPIndoorViewModelData.NtcOptions Name { get; set; }

        public int BetaValue { get; set; }

        public int ResistanceValue { get; set; }

        public int SeriesResistor { get; set; }

        public bool ReadOnly { get; private set; }
    }
}
