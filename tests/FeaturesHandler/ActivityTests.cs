using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ActivitiesInterface;
using CommLayer;
using CommLayerInterface;
using DatabaseHandler;
using DevLayer;
using DeviceLayerInterface;
using FeatureAlo;
using FeatureGenerics.DataHandler;
using FeatureGenerics.FileHandler;
using FeaturesHandler;
using FeaturesHandler.Activity;
using FeaturesHandler.Export;
using FeaturesHandler.Export.Diagnostics;
using FeaturesHandler.Export.Feature;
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
    /// The features handler's workflow activities and its other jobs.
    /// </summary>
    public partial class FeaturesHandlerTests
    {
        [Fact]
        public void TheFeaturesOfTheDeviceAreWrittenAndMarkedWrittenThenReadBack()
        {
            var handlers = AloHandlers();
            var info = handlers.Single().FeatureInfos.Single(i => i.Selected);
            new FeaturesHandlerInitializers().InitDataHandlerScript(_device, info, FeatureAloScript.WRITE_SCRIPT_ID);
            ((AloViewModel)info.ViewModel).AloValue.Value = 40;
            var storage = new Storage { DeviceFeatures = { { _device, handlers } } };

            Assert.IsType<SuccessPurpose>(Storage.Run(new WriteFeatureDataActivity(storage, false)));
            _bus.Banks[0xC808][5] = 30;
            Assert.IsType<SuccessPurpose>(Storage.Run(new ReadFeatureDataActivity(storage, false)));

            Assert.Contains("04:01-28", _bus.Writes);
            Assert.True(info.IsWrittenToDevice);
            Assert.Equal(30, ((AloViewModel)info.ViewModel).AloValue.Value);
        }

        /// <summary>
        /// The master feature handler of the ALO feature the workflow factory builds for the device.
        /// </summary>
        private LinkedList<IMasterFeatureHandler> AloHandlers()
        {
            var infos = FeatureFactoryFactory.GetWorkflowFeatureFactory().InitializeFeatures(new List<IFeatureSettings> { new FeatureSettings(FeatureSet.Alo.FeatureId, 1) }, _device);
            var handler = MasterFeatureHandlerFactory.CreateMasterFeatureHandler(infos.Where(i => i.Feature.FeatureId == FeatureSet.Alo.FeatureId).ToList(), infos);
            return new LinkedList<IMasterFeatureHandler>(new[] { handler });
        }

        [Fact]
        public void TheFeaturesOfAFileAreTakenIntoTheFeaturesOfTheDevice()
        {
            var aoc = new FeatureData(FeatureSet.Aoc.FeatureId, null, 2);
            aoc.ItemData.Add(FeatureSet.Aoc.Enabled, Item(FeatureSet.Aoc.Enabled, true));
            aoc.ItemData.Add(FeatureSet.Aoc.Value, Item(FeatureSet.Aoc.Value, 500));
            var layer = global::DevLayer.DeviceLayer.GetInstance;
            layer.ClearDevices();
            CommunicationManager.Instance.GetNetworkLayout(CommType.DALI).Root.AddNode(_device.Node);
            ((DeviceNode)_device.Node).NameRead = ((DeviceNode)_device.Node).VersionRead = true;
            layer.LoadDevices(_device.Node, ApplicationProfile.Expert);
            var storage = new Storage { FeatureConfigFileData = new SaveData { Version = SaveData.SAVE_DATA_VERSION, Features = { aoc } }, ReadDevice = _device, WriteDevice = _device, DevLayer = layer };

            Assert.IsType<SuccessPurpose>(Storage.Run(new ConvertFeatureDataActivity(storage, false)));

            var info = storage.DeviceFeatures.Values.Single().SelectMany(h => h.FeatureInfos).Single(i => i.Selected);
            Assert.Equal(500, ((FeatureAoc.AocViewModelData)info.ViewModel).AocValue.Value);
        }

        private static FeatureItemData Item(string name, object value)
        {
            var table = new System.Data.DataTable(name);
            table.Columns.Add(name, value.GetType());
            table.Rows.Add(value);
            return new FeatureItemData { ItemName = name, FeatureData = table };
        }

        [Fact]
        public void AFileMadeForAnotherDeviceIsRefusedAsTheWorkflowAsks()
        {
            var file = new SaveData { DeviceInfo = { DeviceName = "LED40 DALI", DeviceTwelveNc = "929000000999" } };
            var byModel = new Storage { FeatureConfigFileData = file, ReadDevice = _device, CheckDeviceModel = true };
            var byName = new Storage { FeatureConfigFileData = file, ReadDevice = _device, CheckDeviceNameOnly = true };

            Assert.IsType<FailurePurpose>(Storage.Run(new CheckIfDeviceMatchesFileActivity(byModel, false)));
            Assert.Equal(ExitCode.DeviceNotSupported, byModel.LastExitCode);
            Assert.IsType<SuccessPurpose>(Storage.Run(new CheckIfDeviceMatchesFileActivity(byName, false)));
        }

        [Fact]
        public void AFileWithAFeatureTheDeviceSelectsByInterfaceMustCarryTheInterfaceSelection()
        {
            var deviceInfos = FeatureFactoryFactory.GetWorkflowFeatureFactory().InitializeFeatures(new List<IFeatureSettings>
            {
                new FeatureSettings(FeatureSet.InterfaceSelection.FeatureId, 1), new FeatureSettings(FeatureSet.DynadimLed.FeatureId, 1)
            }, _device);
            var fileInfos = deviceInfos.Where(i => i.Feature.FeatureId == FeatureSet.DynadimLed.FeatureId).ToList();

            Assert.False(FeatureCompletenessValidation.VerifyFeatureCompleteness(fileInfos, deviceInfos, out var missing));
            Assert.Equal(new[] { FeatureSet.InterfaceSelection.FeatureId }, missing);
            Assert.True(FeatureCompletenessValidation.VerifyFeatureCompleteness(deviceInfos, deviceInfos, out missing));
        }

        [Fact]
        public void SettingTheWriteFlagsOfTheDeviceEndsAtItsHiddenInitializationConstant()
        {
            var storage = new Storage { WriteDevice = _device, DeviceFeatures = { { _device, AloHandlers() } } };

            var error = Assert.Throws<NotSupportedException>(() => new SetFeatureWriteFlagsActivity(storage, false).Run());

            Assert.Equal("ValueSource.rn(0)", error.Message);
        }

        [Fact]
        public void ConvertingConfigurationValuesToAViewModelEndsAtTheHiddenFeatureVersion()
        {
            var error = Assert.Throws<NotSupportedException>(() => ViewableConfigConverter.GetAocViewModel(_device, true, null, 500));

            Assert.Equal("ConstantProvider.awe(4)", error.Message);
        }

        [Fact]
        public void AFeatureExportOffersADeviceThatIsNotInUpdateMode()
        {
            var view = new ExportView();

            new ExportFeatureHandler(view, ApplicationProfile.Expert, null).AddDevice(_device);
            ((DeviceNode)_device.Node).IsInUpdateMode = true;
            new ExportFeatureHandler(view, ApplicationProfile.Expert, null).AddDevice(_device);

            Assert.Equal(new[] { ExportSupportedState.Supported, ExportSupportedState.NotSupported }, view.Devices.Select(d => d.SupportedState).ToArray());
        }

        [Fact]
        public void AFeatureExportWithNoSelectedDeviceEndsSoItsWindowCanClose()
        {
            var handler = new ExportFeatureHandler(new ExportView(), ApplicationProfile.Expert, null);
            var finished = new BlockingCollection<bool>();
            handler.ActionFinished += (s, e) => finished.Add(true);
            handler.ExportClosing();

            handler.Export(null, CancellationToken.None);

            Assert.True(Take(finished));
            Assert.False(handler.IsExporting);
        }

        [Fact]
        public void ADiagnosticsExportWithNoSelectedDeviceReportsItsEnd()
        {
            var handler = new ExportDiagnosticsHandler(new ExportView(), null, ApplicationProfile.Expert);
            var finished = new BlockingCollection<bool>();
            handler.ActionFinished += (s, e) => finished.Add(true);

            handler.Export(null);

            Assert.True(Take(finished));
            Assert.False(handler.IsExporting);
        }

        private sealed class ExportView : IExportViewModel
        {
            public List<IExportDevice> Devices { get; } = new List<IExportDevice>();
            public void AddSelectedDevice(IExportDevice device) => Devices.Add(device);
            public void ClearSelectedDevices() => Devices.Clear();
        }
    }
}
