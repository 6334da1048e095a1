using System;
using System.Collections.Generic;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using FeatureEcoFactoryLink;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Xunit;

#pragma warning disable CS0612 // the cloud contract the feature reads is marked obsolete
namespace Tests.FeatureEcoFactoryLinkTests
{
    public class FactoryLinkTests
    {
        private sealed class CloudCache : ICloudDatabaseHandler
        {
            public List<LuminaireType> Luminaires = new List<LuminaireType>();
            public List<LuminaireType> GetLuminaireTypes() => Luminaires;
        }

        private static LuminaireType Luminaire(string id, string version, double daysOld) =>
            new LuminaireType { IdLuminaire12Nc = id, LuminaireVersion = version, CreateDate = DateTime.Now.AddDays(-daysOld) };

        private static FactoryLinkViewModel Initialized(params LuminaireType[] luminaires)
        {
            var plugin = new global::FeatureEcoFactoryLink.FeatureEcoFactoryLink();
            var model = (FactoryLinkViewModel)plugin.GetViewModel(1);
            model.CloudDbHandler = new CloudCache { Luminaires = new List<LuminaireType>(luminaires) };
            plugin.InitializeViewModel(new DeviceProperties(), model);
            return model;
        }

        [Fact]
        public void CloudLuminairesAreSortedTheFirstIsSelectedAndOnlyListedPairsAreValid()
        {
            var model = Initialized(Luminaire("B", "1", 1), Luminaire("A", "2", 8));

            Assert.Equal(new[] { Tuple.Create("A", "2"), Tuple.Create("B", "1") }, model.Luminaires);
            Assert.Equal(("A", "2"), (model.Luminaire.Value, model.LuminaireVersion.Value));
            Assert.False(model.DataFailure);
            Assert.True(model.IsValid);

            model.LuminaireVersion.Value = "1";

            Assert.Equal(ParameterStatus.Warning, model.Luminaire.Status);
            Assert.True(Initialized(Luminaire("A", "2", 7.5)).DataFailure);
        }

        [Fact]
        public void SelectedLuminaireIsSavedAndLoaded()
        {
            var model = Initialized(Luminaire("A", "2", 0), Luminaire("B", "1", 0));
            var handler = (IFileDataHandler)new global::FeatureEcoFactoryLink.FeatureEcoFactoryLink().GetDataHandler(model);
            model.Luminaire.Value = "B";
            model.LuminaireVersion.Value = "1";

            FeatureData saved = handler.GetFeatureData(true);
            var loaded = (FactoryLinkViewModelData)handler.SetFeatureData(saved, true, true);

            Assert.Equal(("B", "1"), (loaded.Luminaire.Value, loaded.LuminaireVersion.Value));
            Assert.True(loaded.IsValid);
        }
    }
}
