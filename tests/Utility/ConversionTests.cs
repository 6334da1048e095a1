using System;
using global::Utility;
using Xunit;

namespace Tests.UtilityParts
{
    public class ConversionTests
    {
        [Fact]
        public void HexTextAndBytesConvertBothWays()
        {
            Assert.Equal(new byte[] { 0x0A, 0xFF }, Conversion.ParseHexStringToByteArray("0A FF"));
            Assert.Equal("0AFF", Conversion.ParseByteArrayToHexString(new byte[] { 0x0A, 0xFF }));
            Assert.False(Conversion.TryParseHexStringToByteArray("ABC", out var odd));
            Assert.Empty(odd);
            Assert.False(Conversion.TryParseHexStringToByteArray("XZ", out _));
            Assert.Throws<ArgumentException>(() => Conversion.ParseHexStringToByteArray(string.Empty));
        }

        [Fact]
        public void NumbersBecomeBcdWithPadding()
        {
            Assert.Equal(new byte[] { 0x01, 0x23 }, Conversion.ConvertUnsignedLongToBcd(123));
            Assert.Equal(new byte[] { 0x00, 0x00, 0x42 }, Conversion.ConvertUnsignedLongToBcdWithLeftPadding(42, 3));
            Assert.Throws<ArgumentException>(() => Conversion.ConvertUnsignedLongToBcdWithLeftPadding(12345, 2));
            Assert.Throws<ArgumentOutOfRangeException>(() => Conversion.ConvertUnsignedLongToBcd(1, 'A'));
        }

        [Fact]
        public void BigAndLittleEndianBytes()
        {
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, 0x01020304u.ToBigEndianByteArray());
            Assert.Equal(new byte[] { 4, 3, 2, 1 }, 0x01020304u.ToLittleEndianByteArray());
            Assert.Equal(0x01020304u, new byte[] { 1, 2, 3, 4 }.ToUInt());
            Assert.Equal((ushort)258, new byte[] { 1, 2 }.ToUShort());
            Assert.Equal((short)-2, new byte[] { 0xFF, 0xFE }.ToShort());
            Assert.Throws<ArgumentOutOfRangeException>(() => new byte[5].ToUInt());
            Assert.Throws<ArgumentOutOfRangeException>(() => new byte[0].ToUShort());
        }

        [Fact]
        public void JsonIsReadIntoArraysAndStrings()
        {
            Assert.Equal(new[] { 1, 2 }, Json.Deserialize<int[]>(Json.Serialize(new[] { 1, 2 })));
            Assert.Equal("abc", Json.Deserialize<string>(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes("\"abc\""))));
        }
    }
}
