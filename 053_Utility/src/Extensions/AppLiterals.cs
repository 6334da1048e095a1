namespace Utility.Extensions
{
    /// <summary>
    /// Named literals the conversion helpers use.
    /// </summary>
    public static class AppLiterals
    {
        public const int INT_ASSISTENCE_0 = 0;
        public const int INT_ASSISTENCE_1 = 1;
        public const int INT_ASSISTENCE_2 = 2;
        public const int INT_ASSISTENCE_3 = 3;
        public const int INT_ASSISTENCE_4 = 4;
        public const int INT_ASSISTENCE_16 = 16;

        /// <summary>Two hex digits make one byte.</summary>
        public const int HEX_CHAR_COUNT_PER_BYTE = 2;

        public const int BIT_SHIFT_BINARY_NIBBLE = 4;
        public const int BIT_SHIFT_FOR_BYTEWORD = 8;
        public const int BIT_SHIFT_FOR_DOUBLEWORD = 16;
        public const int BIT_SHIFT_FOR_LONGWORD = 24;

        /// <summary>Lowest and highest decimal digit character.</summary>
        public const char CHAR_CHAR_0 = '0';
        public const char DEC_PADDING_MAX = '9';

        public const string WHITE_SPACE = " ";

        public const byte BOOL_TRUE = 1;
        public const byte BOOL_FALSE = 0;
    }
}
