using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ActivitiesInterface;
using CommLayer;
using CommLayerInterface;
using DatabaseHandler;
using DevLayer;
using FeatureAlo;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.FileHandler;
using FeaturesHandler;
using FeaturesHandler.Activity;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using NetworkLayout;
using PrivilegesWin32;
using Tests.FeatureGenericsTests;
using Utility;
using Xunit;

namespace Tests.FeaturesHandlerTests
{
    /// <summary>
    /// The features handler on the LED40 DALI device of the shipped device database (light output
    /// version 2, device info, min dim level), on a DALI bus holding its memory banks. Each test
    /// runs under the debug licence of the licence stand-in, which otherwise grants nothing.
    /// </summary>
    [Collection("CommunicationManager")]
    public partial class FeaturesHandlerTests : IDisposable
    {
        private readonly MemoryBankBus _bus = new MemoryBankBus();
        private readonly Device _device;

        public FeaturesHandlerTests()
        {
            CommunicationManager.Instance.StopServices();
            CommunicationManager.Instance.InitProtocol(CommType.DALI, _bus);
            CommunicationManager.Instance.SwitchToProtocol(CommType.DALI);
            PrivilegesHandler.DebugActivateWin32();
            SqliteDatabaseHandler.Instance.ValidateDatabaseConnection();
            var node = new DeviceNode(ProtocolType.DALI) { Address = new DaliAddress(7), Name = "LED40 DALI", Version = "2.0", NodeInfo = new DaliNodeInfo() };
            _device = new Device(node, CommunicationManager.Instance, null, ApplicationProfile.Expert);
            _device.LoadDeviceValues();
        }

        public void Dispose() => PrivilegesHandler.DisposeLicense();

        private static T Take<T>(BlockingCollection<T> items)
        {
            Assert.True(items.TryTake(out var item, 5000), "no answer within 5 s");
            return item;
        }

        /// <summary>
        /// The ALO feature built for the device by the workflow factory, with its script, and its
        /// master feature handler, whose results are collected.
        /// </summary>
        private (IFeatureInfo, IMasterFeatureHandler, BlockingCollection<MasterFeatureHandlerResultEventArgs>) Alo()
        {
            var infos = FeatureFactoryFactory.GetWorkflowFeatureFactory().InitializeFeatures(new List<IFeatureSettings> { new FeatureSettings(FeatureSet.Alo.FeatureId, 1) }, _device);
            var info = infos.Single(i => i.Feature.FeatureId == FeatureSet.Alo.FeatureId);
            new FeaturesHandlerInitializers().InitDataHandlerScript(_device, info, FeatureAloScript.WRITE_SCRIPT_ID);
            var handler = MasterFeatureHandlerFactory.CreateMasterFeatureHandler(new List<IFeatureInfo> { info }, infos);
            handler.SetDataHandlerFacadeEvents(info);
            var done = new BlockingCollection<MasterFeatureHandlerResultEventArgs>();
            handler.ActionDone += (s, e) => done.Add(e);
            return (info, handler, done);
        }

        private static string SaveToFile(SaveData data)
        {
            var file = Path.GetTempFileName();
            using (var stream = File.Create(file))
            {
                new XmlSerializer(typeof(SaveData)).Serialize(stream, data);
            }

            return file;
        }

        [Fact]
        public void TheWorkflowFactoryBuildsTheLicensedFeaturesOfADeviceWithTheirTypesFromTheDatabase()
        {
            var infos = FeatureFactoryFactory.GetWorkflowFeatureFactory().InitializeFeatures(_device.Features, _device);

            var aoc = infos.Single(i => i.Feature.FeatureId == FeatureSet.Aoc.FeatureId);
            Assert.Equal(FeatureType.General, aoc.FeatureType);
            Assert.Equal(2, aoc.ViewModel.FeatureVersion);
            Assert.True(infos.Single(i => i.Feature.FeatureId == FeatureSet.EcoFactoryLink.FeatureId).IsSoftwareOnlyFeature);

            PrivilegesHandler.DisposeLicense();
            Assert.Empty(FeatureFactoryFactory.GetWorkflowFeatureFactory().InitializeFeatures(_device.Features, _device));
        }

        [Fact]
        public void AFeatureTheLicenceNoLongerAllowsIsNotWrittenAndItsFailureReported()
        {
            var (info, handler, done) = Alo();
            PrivilegesHandler.DisposeLicense();

            handler.HandleFeatureInfos(ReadWriteStatus.Writing, false, false);

            Assert.Equal(Success.False, Take(done).ResultEventArgs.Single().Success);
            Assert.Empty(_bus.Writes);
        }

        [Fact]
        public void AFeatureBesideAocInTheAocHandlerIsWrittenAndTheRunEnds()
        {
            var (info, _, _) = Alo();
            var handler = new AocMasterFeatureHandler();
            handler.AddFeatureInfo(info);
            handler.SetDataHandlerFacadeEvents(info);
            var done = new BlockingCollection<MasterFeatureHandlerResultEventArgs>();
            handler.ActionDone += (s, e) => done.Add(e);

            handler.HandleFeatureInfos(ReadWriteStatus.Writing, false, false);

            Assert.Equal(Success.True, Take(done).ResultEventArgs.Single().Success);
            Assert.NotEmpty(_bus.Writes);
        }

        [Fact]
        public void TheTraceabilityOfADeviceEndsAtTheHiddenAddressOfItsRecords()
        {
            CommunicationManager.Instance.InitProtocol(CommType.NetworkSerial, _bus);
            CommunicationManager.Instance.SwitchToProtocol(CommType.NetworkSerial);

            var error = Assert.Throws<NotSupportedException>(() => new TraceabilityFacade(CommunicationManager.Instance));

            Assert.Equal("ConstantProvider.awe(22)", error.Message);
        }

        [Fact]
        public void AFeatureFileIsGeneratedFromTheFeaturesAndOpenedAgain()
        {
            var (info, _, _) = Alo();
            ((AloViewModel)info.ViewModel).AloValue.Value = 40;

            var generated = FeatureFileGenerator.GenerateFeatureFile(_device, new List<IFeatureInfo> { info });
            var opened = FeaturesHandler.FileHandler.FeatureFileHandler.OpenFeatureFile(SaveToFile(generated.FeatureFileData));

            Assert.True(generated.Succeeded);
            Assert.Equal("LED40 DALI", opened.DeviceInfo.DeviceName);
            Assert.Equal(40, opened.Features.Single().ItemData[FeatureSet.Alo.Value].FeatureData.Rows[0][FeatureSet.Alo.Value]);
            Assert.False(FeaturesHandler.FileHandler.FeatureFileHandler.ContainsDuplicateFeatures(opened));
            opened.Features.Add(new FeatureData(opened.Features[0]));
            Assert.True(FeaturesHandler.FileHandler.FeatureFileHandler.ContainsDuplicateFeatures(opened));
        }

        [Fact]
        public void OpeningAFeatureFileInTheWorkflowEndsAtTheHiddenErrorNumbersOfTheTexts()
        {
            var storage = new Storage { FileLocation = SaveToFile(new SaveData()), ConfigurationType = ConfigurationTypes.FeatureFile };

            var error = Assert.Throws<TypeInitializationException>(() => new OpenFileActivity(storage, false).Run());

            Assert.Equal("ConstantPool.GetInt(0)", error.InnerException.Message);
        }
    }
}
