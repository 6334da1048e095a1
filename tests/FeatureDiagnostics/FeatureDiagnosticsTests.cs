using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDiagnostics;
using FileHandler.MemoryMap;
using NetworkLayout;
using Tests.FeatureGenericsTests;
using Xunit;

namespace FeatureDiagnosticsTests
{
    public class DiagnosticsValueTests
    {
        [Fact]
        public void Values_AreFormattedByTheirSpecification()
        {
            var generic = DiagnosticsValueSpecification.Generic;
            var voltage = new SingleDiagnosticsValue { DriverValue = 2305, DisplayValueScalingFactor = 10, DisplayNumberOfDecimalDigits = 1, DisplayUnit = "V" };

            Assert.Equal("LocalizedText9", DiagnosticsValueConverter.ConvertTimeDiagnosticsValueToDisplayValue(new TimeDiagnosticsValue { DriverValue = 90061 }, default));
            Assert.Equal("LocalizedText7", DiagnosticsValueConverter.ConvertTimeDiagnosticsValueToDisplayValue(new TimeDiagnosticsValue(), default));
            Assert.Equal("2305V", DiagnosticsValueConverter.ConvertSingleDiagnosticsValueToDisplayValue(voltage, default));
            Assert.Equal("230.5V", DiagnosticsValueConverter.ConvertSingleDiagnosticsValueToDisplayValue(voltage, generic));
            Assert.Equal("25", DiagnosticsValueConverter.ConvertSingleDiagnosticsValueToDisplayValue(new GenericSingleDiagnosticsValue<byte> { Value = 65, DisplayValueOffset = 40 }, generic));
            Assert.Equal("LocalizedText10", DiagnosticsValueConverter.ConvertBitDiagnosticsValueToDisplayValue(new GenericBitDiagnosticsValue<byte> { Value = 1 }, generic));
            Assert.Equal("LocalizedText6", DiagnosticsValueConverter.ConvertBitDiagnosticsValueToDisplayValue(new BitDiagnosticsValue(), default));
            voltage.Availability = ValueAvailability.NotAvailable;
            Assert.Equal("LocalizedText7", DiagnosticsValueConverter.ConvertSingleDiagnosticsValueToDisplayValue(voltage, generic));
        }

        [Fact]
        public void DiiAReadings_WithEveryBitSet_AreNotAvailable()
        {
            var values = new List<DiagnosticsValue>
            {
                new GenericSingleDiagnosticsValue<byte> { Value = 0xFF, NumberOfBytes = 1 },
                new TimeDiagnosticsValue { DriverValue = 0xFFFFFFFF, NumberOfBytes = 4 },
                new SingleDiagnosticsValue { DriverValue = 0xFFFF, NumberOfBytes = 3 },
                new GenericBitDiagnosticsValue<byte> { Value = 0, NumberOfBytes = 1 }
            };

            DiagnosticsUtility.UpdateAvailability(values);

            Assert.Equal(new[] { ValueAvailability.NotAvailable, ValueAvailability.NotAvailable, ValueAvailability.Valid, ValueAvailability.Valid },
                values.Select(value => value.Availability).ToArray());
            // The DiiA control gear script marks its readings available with this cast.
            Assert.Equal(ValueAvailability.Valid, (ValueAvailability)ReadWriteStatus.DataReady);
        }

        [Fact]
        public void NtcReading_IsConvertedWithTheThermistorValues()
        {
            Assert.Equal(25, DiagnosticsUtility.GetTemperature(15000, 3700, 15000));
            Assert.True(DiagnosticsUtility.GetTemperature(30000, 3700, 15000) < 25);
            Assert.Null(DiagnosticsUtility.GetTemperature(15000, null, 15000));
        }
    }

    public class BinRangesTests
    {
        [Theory]
        [InlineData(1, false, typeof(LegacyBinRangesStrategy))]
        [InlineData(2, false, typeof(StandardBinRangesStrategy))]
        [InlineData(3, true, typeof(ExtendedBinRangesStrategy))]
        [InlineData(1, true, typeof(DiagnosticsBinRangesStrategyLedScriptV1))]
        [InlineData(null, false, typeof(FallbackBinRangesStrategy))]
        public void Strategy_IsChosenByBinSetAndScriptVersion(int? binSet, bool isLedScriptV1, Type expected)
        {
            Assert.IsType(expected, BinRangesStrategyFactory.CreateBinRangesStrategy(binSet, isLedScriptV1));
        }

        [Fact]
        public void MainsBins_LieBetweenTheDeviceVoltages_FixedLimitsAreMissing()
        {
            var bins = DiagnosticsUtility.GetMainsVoltageBins(2, 100, 220, 240, 198, 264);

            Assert.Equal(new (int?, int?)[] { (null, 100), (100, 198), (198, 220), (220, 240), (240, 264), (264, null) },
                bins.Select(bin => (bin.LowerBound, bin.UpperBound)));
            Assert.Contains("StandardBinRangesStrategy", Assert.Throws<NotSupportedException>(() => DiagnosticsUtility.GetLedCurrentBins(2, 500)).Message);
            Assert.Throws<NotSupportedException>(() => DiagnosticsUtility.GetMainsHistogramRange(2));
        }
    }

    public class LegacyDiagnosticsTests
    {
        private class MemoryBankLoader : IMemoryBankLoader
        {
            public EventHandler<DataChangedEventArgs> Handler;
            public MemoryLayoutSwitch CurrentMemoryLayout { get; set; }
            public MemoryMapper MemoryLayout { get; } = new MemoryMapper();
            public void LoadMbFileAsPreferred(string fileContent, bool isEncrypted, MbFileSource source, bool fireEvents = true) => MemoryLayout.Initialize(fileContent);
            public void LoadDefaultMb0() { }
            public bool DataContainerWriteArray(NetworkNode node, string dc, string fieldName, byte[] data, EventHandler<DataChangedEventArgs> handler = null) => false;

            public bool DataContainerRead(NetworkNode node, string dc, string fieldName, EventHandler<DataChangedEventArgs> handler = null,
                EventHandler<TransactionIdAssignedEventArgs> transactionAssignedEventHandler = null)
            {
                Handler = MemoryLayout.ItemExists(dc, fieldName) ? handler : null;
                return Handler != null;
            }
        }

        [Fact]
        public void LegacyValue_IsReadThroughTheMemoryMap()
        {
            var loader = new MemoryBankLoader();
            loader.LoadMbFileAsPreferred("<MemoryMap><DataContainer DC=\"0x2600\" DCName=\"Diag\"><Item Identifier=\"OnTime\" Addr=\"6\" Size=\"4\" Count=\"1\"/></DataContainer></MemoryMap>", false, MbFileSource.FromXml);
            var reader = new DiagnosticsLegacyReader(loader);
            var node = new NetworkNode(ProtocolType.Dali);
            bool done = false;
            reader.ReadDone += (sender, e) => done = true;

            var values = reader.GetDiagnosticsStructureFromXml("<Diagnostics><MessageQueue><ValueItem><MemoryBank>Diag</MemoryBank><DisplayUnit>h</DisplayUnit>"
                + "<MathOperator>/</MathOperator><AlterationFactor>60</AlterationFactor><ValueItem Type=\"SingleDiagnosticsLegacyValue\"><SingleDiagnosticsLegacyValue>"
                + "<DisplayName>Burning time</DisplayName><SwName>OnTime</SwName></SingleDiagnosticsLegacyValue></ValueItem></ValueItem></MessageQueue></Diagnostics>");
            reader.ReadDiagnosticsValuesFromDriver(values, node);
            loader.Handler(loader, new DataChangedEventArgs(new CommunicationMessage { Node = node, DC = 0x2600, Addr = 6, Data = new byte[] { 0x10, 0x0E, 0, 0 } }));

            var value = (SingleDiagnosticsLegacyValue)values.Single();
            Assert.True(done);
            Assert.Equal(3600u, value.DriverValue);
            Assert.Equal(60, DiagnosticsLegacyDataHandler.CalculateDisplayValue(value.MathOperator, (int?)value.DriverValue, value.AlterationFactor));
        }

        [Fact]
        public void BitCollection_WithNestedBits_IsParsed()
        {
            var reader = new DiagnosticsLegacyReader(new MemoryBankLoader());

            var values = reader.GetDiagnosticsStructureFromXml("<Diagnostics><MessageQueue><ValueItem><MemoryBank>Diag</MemoryBank><DisplayUnit></DisplayUnit>"
                + "<MathOperator></MathOperator><AlterationFactor></AlterationFactor><ValueItem Type=\"BitCollectionDiagnosticsLegacyValue\"><BitCollectionDiagnosticsLegacyValue>"
                + "<SwName>Status</SwName><ValueItem><DisplayName>Open</DisplayName><DisplayBit>0</DisplayBit></ValueItem>"
                + "<ValueItem><DisplayName>Short</DisplayName><DisplayBit>1</DisplayBit></ValueItem></BitCollectionDiagnosticsLegacyValue></ValueItem></ValueItem></MessageQueue></Diagnostics>");

            var bits = ((BitCollectionDiagnosticsLegacyValue)values.Single()).BitValues;
            Assert.Equal(new[] { ("Open", 0), ("Short", 1) }, bits.Select(bit => (bit.DisplayName, bit.DisplayBit.Value)));
        }
    }

    [Collection("CommunicationManager")]
    public class DiiADiagnosticsTests
    {
        [Fact]
        public void LightSourceCurrent_IsShownInAmperes()
        {
            var device = new MemoryBankBus();
            device.Banks[52736] = new byte[256];
            device.Banks[52736][20] = 0x01;
            device.Banks[52736][21] = 0xF4;
            var plugin = new FeatureDiiADiagnostics();
            var model = (DiagnosticsViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, device, m => plugin.GetScript("DiiADiagnostics_DiiADiagnosticsWrite", m));
            handler.TempModel = (DiagnosticsViewModel)model.Clone();

            dali.Read();

            var current = ((DiagnosticsViewModel)handler.TempModel).SingleDiagnosticsValues.Single(value => value.DisplayName == DiagnosticsTextResource.LightSourceCurrent);
            Assert.Equal("0.500" + DiagnosticsTextResource.Unit.Amperes, DiagnosticsValueConverter.ConvertSingleDiagnosticsValueToDisplayValue(current, DiagnosticsValueSpecification.Generic));
        }
    }

    [Collection("CommunicationManager")]
    public class LedDiagnosticsTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AFailedRatingsOrNtcRead_EndsTheReadAndBuildsNoLedCurrentHistogram(bool ntcFails)
        {
            var device = new MemoryBankBus { FailuresCarryNoData = true };
            device.Failing.Add(0xCF06);
            if (ntcFails) device.Failing.Add(0xCF32);
            device.Banks[53005] = Enumerable.Repeat((byte)0xFF, 256).ToArray();
            device.Banks[53005][84] = 0x05;
            var plugin = new global::FeatureDiagnostics.FeatureDiagnostics();
            var model = (DiagnosticsViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, device, m => plugin.GetScript("MotorControllerDiagnosticsV1_GetSetParameters", m));
            handler.TempModel = (DiagnosticsViewModel)model.Clone();

            handler.ReadConfiguration();
            Assert.True(dali.Done.TryTake(out var read, 5000));
            handler.HandleFeatureDataReceived(read.FeatureName);

            Assert.False(read.Result);
            Assert.Empty(((DiagnosticsViewModel)handler.TempModel).ListDiagnosticsValues);
        }
    }
}
