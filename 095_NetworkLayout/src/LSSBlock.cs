using System;
using System.Runtime.CompilerServices;

namespace NetworkLayout
{
    /// <summary>
    /// Lookup of hidden numbers of the motor controller diagnostics read: its memory bank, start
    /// address and length, and the positions of the values in the reply. It holds no table: every
    /// member throws, naming itself. Only the byte shifts are plain.
    /// </summary>
    public static class LSSBlock
    {
        public enum ByteShift
        {
            Shift8Bits = 8,
            Shift16Bits = 16,
            Shift24Bits = 24
        }

        public static class ArchiveMemoryBank
        {
            public static int Jxxx => Hidden(nameof(ArchiveMemoryBank));
        }

        public static class ArchiveSubroutine
        {
            public static int PXXX => Hidden(nameof(ArchiveSubroutine));
        }

        public static class ArchiveLabel
        {
            public static int QLIQ => Hidden(nameof(ArchiveLabel));
        }

        public static class DataByte
        {
            public static int LampEnableHigh => Hidden(nameof(DataByte));
            public static int LampEnableMidHigh => Hidden(nameof(DataByte));
            public static int LampEnableMidLow => Hidden(nameof(DataByte));
            public static int LampEnableLow => Hidden(nameof(DataByte));
            public static int TiltMoveCountHigh => Hidden(nameof(DataByte));
            public static int TiltMoveCountMidHigh => Hidden(nameof(DataByte));
            public static int TiltMoveCountMidLow => Hidden(nameof(DataByte));
            public static int TiltMoveCountLow => Hidden(nameof(DataByte));
            public static int TiltOnTimeHigh => Hidden(nameof(DataByte));
            public static int TiltOnTimeMidHigh => Hidden(nameof(DataByte));
            public static int TiltOnTimeMidLow => Hidden(nameof(DataByte));
            public static int TiltOnTimeLow => Hidden(nameof(DataByte));
            public static int PanMoveCountHigh => Hidden(nameof(DataByte));
            public static int PanMoveCountMidHigh => Hidden(nameof(DataByte));
            public static int PanMoveCountMidLow => Hidden(nameof(DataByte));
            public static int PanMoveCountLow => Hidden(nameof(DataByte));
            public static int PanOnTimeHigh => Hidden(nameof(DataByte));
            public static int PanOnTimeMidHigh => Hidden(nameof(DataByte));
            public static int PanOnTimeMidLow => Hidden(nameof(DataByte));
            public static int PanOnTimeLow => Hidden(nameof(DataByte));
            public static int ZoomMoveCountHigh => Hidden(nameof(DataByte));
            public static int ZoomMoveCountMidHigh => Hidden(nameof(DataByte));
            public static int ZoomMoveCountMidLow => Hidden(nameof(DataByte));
            public static int ZoomMoveCountLow => Hidden(nameof(DataByte));
            public static int ZoomOnTimeHigh => Hidden(nameof(DataByte));
            public static int ZoomOnTimeMidHigh => Hidden(nameof(DataByte));
            public static int ZoomOnTimeMidLow => Hidden(nameof(DataByte));
            public static int ZoomOnTimeLow => Hidden(nameof(DataByte));
        }

        private static int Hidden(string lookup, [CallerMemberName] string member = null)
        {
            throw new NotSupportedException($"LSSBlock.{lookup}.{member}");
        }
    }
}
