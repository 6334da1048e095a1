using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.FileHandler;
using FeatureGenerics.Scripts;
using Xunit;

namespace Tests.FeatureGenericsTests
{
    [Collection("CommunicationManager")]
    public class DataHandlerTests
    {
        private static T Take<T>(BlockingCollection<T> items)
        {
            Assert.True(items.TryTake(out var item, 5000), "no answer within 5 s");
            return item;
        }

        private static (LevelDataHandler, MemoryBankBus, BlockingCollection<FeatureEventArgs>) Connect()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            var node = manager.GetNetworkLayout(CommType.DALI).Root;
            var handler = new LevelDataHandler(new LevelViewModel()) { ReadNode = node, WriteNode = node };
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = new LevelScript(manager);
            return (handler, bus, done);
        }

        [Fact]
        public void ConfigurationIsWrittenToTheDeviceAndReadBackThroughTheCommunicationManager()
        {
            var (handler, bus, done) = Connect();
            ((LevelViewModel)handler.Model).Level.Value = 42;

            handler.WriteConfiguration();
            var written = Take(done);
            handler.TempModel = (LevelViewModel)handler.Model.Clone();
            ((LevelViewModel)handler.TempModel).Level.Value = 0;
            handler.ReadConfiguration();
            var read = Take(done);
            handler.HandleFeatureDataReceived(read.FeatureName);

            Assert.True(written.Result);
            byte checksum = Utility.Calculation.CalculateCheckSum(new byte[] { 42 }, LevelScript.Command);
            // Unlock, the entry ending at the command address with command and checksum, lock.
            Assert.Equal(new[] { "02:55", $"0B:2A-01-{checksum:X2}", "02:FF" }, bus.Writes);
            Assert.True(read.Result);
            Assert.Equal("Level", read.FeatureName);
            Assert.Equal(42, ((LevelViewModel)handler.TempModel).Level.Value);
            Assert.Equal(new List<ushort> { LevelScript.Bank }, handler.FeatureMemoryBanks);
            Assert.Equal(new[] { "Level", "Level" }, handler.FeaturesPending);
        }

        [Fact]
        public void AFailedReplyFailsOnlyItsOwnAction()
        {
            var (handler, bus, done) = Connect();
            bus.Failing.Add(0x31);
            handler.ReadBank = 0x31;

            handler.ReadConfiguration();
            handler.ReadBank = LevelScript.Bank;
            handler.ReadConfiguration();

            Assert.False(Take(done).Result);
            Assert.True(Take(done).Result);
        }

        [Fact]
        public void AFailedReplyFailsTheWholeSubqueueEvenWhenItsLastActionSucceeds()
        {
            var (handler, bus, done) = Connect();
            bus.Failing.Add(0x31);

            ((LevelScript)handler.Script).ReadBankThenLevel(0x31, handler.ReadNode);

            Assert.False(Take(done).Result);
        }

        [Fact]
        public void ErrorMessageIsReportedAsAFailedExceptionWithADefaultTitle()
        {
            var handler = new LevelDataHandler(new LevelViewModel());
            var errors = new List<ResultEventArgs>();
            handler.ErrorMessage += (s, e) => errors.Add(e);

            handler.InvokeErrorMessage("broken");
            handler.InvokeErrorMessage("broken", "Title");

            Assert.Equal(Utility.FeatureSet.Alo.FeatureId, errors[0].FeatureName);
            Assert.Equal(Success.Failed, errors[0].Success);
            Assert.Equal(CommunicationAction.Exception, errors[0].CommunicationAction);
            Assert.Equal("Quick view", errors[0].Title);
            Assert.Equal("Title", errors[1].Title);
        }

        [Fact]
        public void SavedFeatureDataIsReadBackFromXml()
        {
            var table = new DataTable("Level");
            table.Columns.Add("Level", typeof(byte));
            table.Rows.Add((byte)42);
            var feature = new FeatureData("Level", null, 2);
            feature.ItemData.Add("Level", new FeatureItemData { ItemName = "Level", FeatureData = table });
            var save = new SaveData { Version = 3, Features = { feature } };
            var serializer = new XmlSerializer(typeof(SaveData));
            var xml = new StringWriter();

            serializer.Serialize(xml, save);
            var loaded = (SaveData)serializer.Deserialize(new StringReader(xml.ToString()));

            Assert.Equal(SaveData.SAVE_DATA_VERSION, loaded.Version);
            var item = loaded.Features[0].ItemData["Level"];
            Assert.Equal(2, loaded.Features[0].FeatureVersion);
            Assert.Equal((byte)42, item.FeatureData.Rows[0]["Level"]);
        }
    }
}
