using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DatabaseHandler.EcoFactoryLink;
using Utility;
using Xunit;

namespace DatabaseHandlerTests
{
    public class CloudDatabaseTests
    {
        private static FixtureType Fixture(string name, int power) => new FixtureType
        {
            CommercialName = name, MinLumenOutput = 1000, MaxLumenOutput = 4000, NominalPower = power, NominalAoc = 350,
            Variant = 1, Version = "1.0", OemCustomData1 = "a", OemCustomData2 = "b", OemCustomData3 = "c", Uid12Nc = "929000000401"
        };

        [Fact]
        public void CloudCache_SavesReplacesReadsAndCleansUp()
        {
            // Starts without the development database, so the handler creates it and its tables.
            string appData = AssemblyInfo.GetApplicationDataPath();
            File.Delete(appData + "cloud_dev.db3");
            CloudDatabaseHandler cloud = new CloudDatabaseHandler(DatabaseEnvironment.Development);

            cloud.SaveFixtureTypes(new List<FixtureType> { Fixture("Street O'Light", 40), Fixture("Bay", 75) });
            Assert.Equal(new[] { "Bay/75", "Street O'Light/40" }, cloud.GetFixtureTypes().Select(f => $"{f.CommercialName}/{f.NominalPower}").OrderBy(s => s));
            cloud.SaveFixtureTypes(new List<FixtureType> { Fixture("Bay", 60) });
            Assert.Equal("Bay/60/929000000401", cloud.GetFixtureTypes().Select(f => $"{f.CommercialName}/{f.NominalPower}/{f.Uid12Nc}").Single());

            cloud.SaveLuminaireTypes(new List<LuminaireType> { new LuminaireType { IdLuminaire12Nc = "929000000401", LuminaireVersion = "2" } });
            LuminaireType luminaire = ((ICloudDatabaseHandler)cloud).GetLuminaireTypes().Single();
            Assert.Equal(("929000000401", "2"), (luminaire.IdLuminaire12Nc, luminaire.LuminaireVersion));
            Assert.True(Math.Abs((DateTime.UtcNow - luminaire.CreateDate).TotalMinutes) < 5);

            File.WriteAllText(appData + "luminaires_dev.db3", "");
            Assert.True(cloud.CleanUp());
            Assert.False(File.Exists(appData + "luminaires_dev.db3"));
        }

        [Fact]
        public void CleanUpRemovesTheCloudDatabase()
        {
            string appData = AssemblyInfo.GetApplicationDataPath();
            CloudDatabaseHandler cloud = new CloudDatabaseHandler(DatabaseEnvironment.Development);
            cloud.GetFixtureTypes();
            Assert.True(File.Exists(appData + "cloud_dev.db3"));

            Assert.True(cloud.CleanUp());
            Assert.False(File.Exists(appData + "cloud_dev.db3"));
        }
    }
}
