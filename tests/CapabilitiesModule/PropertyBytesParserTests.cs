using System;
using System.Collections.Generic;
using System.Linq;
using CapabilitiesModule;
using DeviceLayerInterface;
using Xunit;
using P = ConfigurationParameter;

namespace Tests.CapabilitiesModuleTests
{
    public class PropertyBytesParserTests
    {
        private static Dictionary<ConfigurationParameter, List<byte>> Bytes(params (P Parameter, byte[] Bytes)[] items)
        {
            return items.ToDictionary(i => i.Parameter, i => i.Bytes.ToList());
        }

        [Fact]
        public void CapabilityBytesFillTheDeviceProperties()
        {
            var properties = new DeviceProperties();

            PropertyBytesParser.ApplyCapabilities(Bytes(
                (P.MinimumDimLevel, new byte[] { 0x01, 0x2C }), (P.SystemOemWriteProtection, new byte[] { 1 }),
                (P.HasLedLightEngines, new byte[] { 2 }), (P.StoreSubmbToNvramViaCommandEntry, new byte[] { 1 }),
                (P.StoreSubmbToNvramViaSpecificCommandMemorybank, new byte[] { 1 }), (P.DynadimTimeBasedBit1, new byte[] { 0 }),
                (P.DynadimTimeBasedBit2, new byte[] { 1 }), (P.AocEnablingMode, new byte[] { 2 }), (P.TxPowerMinimum, new byte[] { 0xF6 }),
                (P.CisDynadim, new byte[] { 1 }), (P.CisAmpDim, new byte[] { 0 }), (P.LptTestIdMask, new byte[] { 1, 2 })), properties);

            Assert.Equal(300, properties.MinimumDimLevel);
            Assert.Equal(300, properties.MinDimLvl1To10VMin);
            Assert.True(properties.SupportsOemWriteProtection);
            Assert.False(properties.HasLedLightEngines);
            Assert.Null(properties.Ntc1Selectable);
            Assert.Equal(StoreSubmbToNvram.SpecificCommand, properties.StoreSubmbToNvram);
            Assert.Equal(DynadimTimeBased.Enabled, properties.ShowTimeBased);
            Assert.Equal(AocEnablingMode.Selectable, properties.AocEnablingMode);
            Assert.Equal((sbyte)-10, properties.TxPowerMinimum);
            Assert.Equal(new[] { "Dynadim" }, properties.AvailableInterfaces);
            Assert.Equal(new byte[] { 2, 1 }, properties.LptTestIdMask);
        }

        [Fact]
        public void SafeModeSetsOnlyTheProtectionFlags()
        {
            var properties = new DeviceProperties { MinimumDimLevel = 7 };

            PropertyBytesParser.ApplyCapabilities(Bytes((P.SystemOemWriteProtection, new byte[] { 1 }), (P.MinimumDimLevel, new byte[] { 9 })),
                properties, CapabilitiesMode.Safe);

            Assert.True(properties.SupportsOemWriteProtection);
            Assert.Equal(7, properties.MinimumDimLevel);
        }

        [Fact]
        public void AStoreFlagAloneIsToldApartByItsParameter()
        {
            var viaEntry = new DeviceProperties();
            var viaCommand = new DeviceProperties();

            PropertyBytesParser.ApplyCapabilities(Bytes((P.StoreSubmbToNvramViaCommandEntry, new byte[] { 1 })), viaEntry);
            PropertyBytesParser.ApplyCapabilities(Bytes((P.StoreSubmbToNvramViaSpecificCommandMemorybank, new byte[] { 1 })), viaCommand);

            Assert.Equal(StoreSubmbToNvram.ViaCommandEntry, viaEntry.StoreSubmbToNvram);
            Assert.Equal(StoreSubmbToNvram.SpecificCommand, viaCommand.StoreSubmbToNvram);
        }

        [Theory]
        [InlineData(P.SystemOemWriteProtection, new byte[] { 1, 0 })]
        [InlineData(P.MinimumDimLevel, new byte[] { 1, 2, 3, 4, 5 })]
        [InlineData(P.CctMinimumAoc, new byte[] { 1 })]
        [InlineData(P.DynadimTimeBasedBit2, new byte[] { 1 })]
        internal void BytesOfTheWrongLengthAreRefused(P parameter, byte[] bytes)
        {
            Assert.Throws<ArgumentException>(() => PropertyBytesParser.ApplyCapabilities(Bytes((parameter, bytes)), new DeviceProperties()));
        }
    }
}
