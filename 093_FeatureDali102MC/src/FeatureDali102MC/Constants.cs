/*
 * Enumerations for the light-control function, the operating mode and the sensor kind, plus fixed
 * byte offsets and field lengths inside a 272-byte firmware information block. The validator
 * always accepts OperatingMode.MaintainedPermanent (0), and the view model starts its sensor type
 * at Sensors.None.
 */
namespace FeatureDali102MC
{
    /// <summary>
    /// Numbering starts at 1, so default(FunctionParam), which is 0, matches no named member.
    /// </summary>
    public enum FunctionParam
    {
        RecalibrateLightControl = 1,
        ResetLightControl = 2,
    }

    public enum OperatingMode
    {
        MaintainedPermanent = 0,
        MaintainedNonPermanent = 1,
        Emergency = 2,
    }

    public enum Sensors
    {
        None = 0,
        BHTfr = 1,
        BHTmc = 2,
    }

    /// <summary>
    /// Each entry pairs a byte offset (the ...Pos name) with a length in bytes (the ...Size name);
    /// offset 11 is skipped between SecondPos and KeyPos, and ExtDataPos has no length of its own.
    /// </summary>
    public static class FirmwareInfoData
    {
        public static readonly ushort FirmwareDataSize = 272;
        public static readonly byte SubReleaseSerPos = 0;
        public static readonly byte SubReleaseSize = 1;
        public static readonly byte ReleaseSerPos = 1;
        public static readonly byte ReleaseSize = 1;

        public static readonly byte MajorSerPos = 2;
        public static readonly byte MajorMajorSize = 1;
        public static readonly byte MinorPos = 3;
        public static readonly byte MinorSize = 1;

        public static readonly byte DayPos = 4;
        public static readonly byte DaySize = 1;
        public static readonly byte MonthPos = 5;
        public static readonly byte MonthSize = 1;
        /// <summary>
        /// The year is spread over two single bytes, at offsets 6 and 7, and only these two offsets
        /// are typed ushort among the byte-typed positions around them.
        /// </summary>
        public static readonly ushort YearLsb = 6;
        public static readonly byte YearLsbSize = 1;
        public static readonly ushort YearMsb = 7;
        public static readonly byte YearMsbSize = 1;

        public static readonly byte HourPos = 8;
        public static readonly byte HourSize = 1;
        public static readonly byte MinutePos = 9;
        public static readonly byte MinuteSize = 1;
        public static readonly byte SecondPos = 10;
        public static readonly byte SecondSize = 1;

        public static readonly byte KeyPos = 12;
        public static readonly byte KeySize = 2;
        public static readonly byte NamePos = 14;
        public static readonly byte NameSize = 4;
        public static readonly byte ExtDataPos = 18;
        /// <summary>
        /// Unlike its neighbours, this name carries no Pos suffix; it holds 132 and is paired with
        /// a one-byte size.
        /// </summary>
        public static readonly byte FeatureVersion = 132;
        public static readonly byte FeatureVersionSize = 1;
    }
}
