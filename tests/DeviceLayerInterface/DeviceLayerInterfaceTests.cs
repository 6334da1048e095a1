using System;
using CommLayerInterface;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using Xunit;

namespace DeviceLayerInterfaceTests
{
    /// <summary>A three-byte password, as the access-level passwords of the capabilities part derive.</summary>
    internal sealed class ThreeBytePassword : AccessLevelPassword
    {
        public ThreeBytePassword(byte[] password) : base(password, 3, "needs {0} bytes") { }
        public ThreeBytePassword(string password) : base(password, 3, "needs {0} bytes") { }
    }

    public class AccessLevelTests
    {
        [Fact]
        public void PasswordFromBytesIsKeptAndWrongLengthIsRefused()
        {
            var level = new AccessLevel(2, "Service", new ThreeBytePassword(new byte[] { 1, 2, 3 }), true);

            Assert.Equal(new byte[] { 1, 2, 3 }, level.Password.PasswordBytes);
            var e = Assert.Throws<ArgumentException>(() => new ThreeBytePassword(new byte[] { 1, 2 }));
            Assert.Equal("needs 3 bytes", e.Message);
        }

        [Fact]
        public void PasswordFromTextIsParsedPartByPart()
        {
            var level = new AccessLevel(1, new ThreeBytePassword("10:0:255"));

            Assert.Equal(new byte[] { 10, 0, 255 }, level.Password.PasswordBytes);
            Assert.Null(level.Name);
            Assert.Throws<ArgumentException>(() => new ThreeBytePassword("1:2:3:4"));
            Assert.Throws<FormatException>(() => new ThreeBytePassword("1:x:3"));
        }
    }

    public class DevicePropertiesTests
    {
        [Fact]
        public void FeaturesSeeOneBagThroughTheirInterfaces()
        {
            IDeviceProperties properties = new DeviceProperties { AocMinCurrent = 100, AocMaxCurrent = 700, MinimumDimLevel = 5 };

            // A feature writes through its interface (as the interface selection does) and another reads it.
            ((IPropertiesInterfaceSelection)properties).SupportsAmpDim = true;

            Assert.Equal(700, (properties as IPropertiesAoc).AocMaxCurrent);
            Assert.Equal(100, (properties as IPropertiesDipswitch).AocMinCurrent);
            Assert.Equal(5, (properties as IPropertiesDynadimmer).MinimumDimLevel);
            Assert.True(((DeviceProperties)properties).SupportsAmpDim);
        }

        [Fact]
        public void DatabaseNamesOfOneModeParseToTheValueTheCodeComparesWith()
        {
            // The database and the capability bytes name a mode one way, the device layer and the features another.
            Assert.Equal(StoreSubmbToNvram.TestMode, Enum.Parse(typeof(StoreSubmbToNvram), "SpecificCommand"));
            Assert.Equal(StoreSubmbToNvram.DeviceInitiallize, Enum.Parse(typeof(StoreSubmbToNvram), "ViaCommandEntry"));
            Assert.Equal(StoreSubmbToNvram.No, Enum.Parse(typeof(StoreSubmbToNvram), "NotSupported"));
            Assert.Equal(DynadimTimeBased.Offset, DynadimTimeBased.Visible);
            Assert.Equal(DynadimTimeBased.Time, DynadimTimeBased.Maximum);
            Assert.NotEqual(AocEnablingMode.READONLY, AocEnablingMode.EDITABLE);
        }
    }

    public class EventArgsTests
    {
        [Fact]
        public void ArgsHandOnWhatTheSenderGave()
        {
            var message = new CommunicationMessage { DC = 0xC802, Addr = 2, Data = new byte[] { 0xFF } };

            Assert.Same(message, new DataChangedEventArgs(message).CommunicationMessage);
            Assert.Equal(7, new TransactionIdAssignedEventArgs(7).TransactionId);
        }
    }
}
