using System;
using System.Data;
using System.IO;
using System.Linq;
using DatabaseHandler;
using Utility;
using Xunit;

namespace DatabaseHandlerTests
{
    /// <summary>Reads the device database shipped with the part (built from 078_DatabaseHandler/database.sql).</summary>
    [Collection("DeviceDatabase")]
    public class DeviceDatabaseTests
    {
        private static SqliteDatabaseHandler OpenDatabase()
        {
            ISqliteDatabaseHandler database = SqliteDatabaseHandler.Instance;
            database.ValidateDatabaseConnection();
            return (SqliteDatabaseHandler)database;
        }

        [Fact]
        public void ValidatedConnection_ReadsTheFeatureTypes()
        {
            DataTable types = OpenDatabase().GetFeatureTypeByFeatures();

            Assert.Equal(new[] { "AdditionalLightOutput:4", "MinDimLevel:4", "DevInfo:1" },
                types.Rows.Cast<DataRow>().Select(r => r["Feature"] + ":" + r["Type"]));
        }

        [Fact]
        public void IdentifiedDevice_HasItsPropertiesAndAccessLevels()
        {
            SqliteDatabaseHandler database = OpenDatabase();

            DataTable device = database.GetDeviceIdAndDataContainerFile("LED40 DALI", "2.0", "");
            int deviceId = (int)device.Rows[0]["DeviceId"];
            Assert.StartsWith("<MemoryMap", (string)device.Rows[0]["DataContainerFile"]);
            DatabaseDeviceInfo info = database.GetDeviceInformationByDeviceId(deviceId, true);
            Assert.Equal(("LED40 DALI", "DALI", "929000000401"), (info.Name, info.Protocol, info.TwelveNc));
            Assert.Equal(deviceId, database.GetDeviceIdByName("LED40 DALI"));
            Assert.True(database.IsDevicePresent(deviceId));

            database.GetDeviceProperties(deviceId, out bool traceability, out bool readoutProtection, out bool firmwareUpdate);
            Assert.Equal((true, false, true), (traceability, readoutProtection, firmwareUpdate));
            Assert.True(database.GetFirmwareUpdateAccessLevel(deviceId, out int level, out string password));
            Assert.Equal((2, "70:119:85:112:100:48:50"), (level, password));
            Assert.Equal(new[] { "1/1/Optional/79:101:109:48:48:48:49", "2/2/Mandatory/83:118:99:48:48:48:50" },
                database.GetAccessLevelsForDevice(deviceId).Rows.Cast<DataRow>()
                    .Select(r => $"{r["LevelId"]}/{r["PolicyId"]}/{r["Policy"]}/{r["Password"]}"));
        }

        [Fact]
        public void UnknownOrUnsupported_GivesNoRowAndNoAccess()
        {
            SqliteDatabaseHandler database = OpenDatabase();

            Assert.Equal(0, database.GetDeviceIdAndDataContainerFile("LED40 DALI", "2.1", "").Rows.Count);
            Assert.Equal(0, database.GetDeviceIdAndDataContainerFile("LED40 DALI", "2.0", "HID").Rows.Count);
            database.GetDeviceProperties(2, out bool traceability, out bool readoutProtection, out bool firmwareUpdate);
            Assert.Equal((false, true, false), (traceability, readoutProtection, firmwareUpdate));
            Assert.False(database.GetFirmwareUpdateAccessLevel(2, out int level, out string password));
            Assert.Equal((-1, ""), (level, password));
            Assert.Equal(-1, database.GetDeviceIdByName("LED99"));
            Assert.False(database.IsDevicePresent(99));
        }

        [Fact]
        public void DeviceFeatures_CarryTheirParametersVisibilityAndDiagnostics()
        {
            SqliteDatabaseHandler database = OpenDatabase();

            var aoc = database.GetFeatureParameters(1)["AdditionalLightOutput"];
            Assert.Equal(("150", "700", "350"), (aoc["Min"], aoc["Max"], aoc["DefaultValue"]));
            var parameters = database.GetDeviceParameters(1);
            Assert.Equal(("10", "2"), (parameters["MinDimLevel"], parameters["DaliMajorVersion"]));

            // One row per feature link: name, default read value, type, parameter, visibility, password.
            string Rows(DataTable t) => string.Join(" ", t.Rows.Cast<DataRow>().Select(r =>
                $"{r["Name"]}/{r["Value"]}/{r["TypeId"]}/{r["Id"]}/{r["IsVisible"]}/{r["PasswordRequired"]}"));
            Assert.Equal("AdditionalLightOutput//2//1/False DevInfo//1//0/False MinDimLevel//1//1/False",
                Rows(database.GetFeaturesForDeviceExpert(1, "")));
            Assert.Equal("AdditionalLightOutput//2//1/False DevInfo//1//1/False MinDimLevel//1//1/False",
                Rows(database.GetFeaturesForDeviceEngineering(1, "")));

            Assert.Equal("<Diagnostics Device=\"LED40 DALI\" />", database.GetDiagnosticsFileForDevice(1));
        }

        [Fact]
        public void FeatureParameterWithoutReadValue_IsReadAsEmpty()
        {
            var protection = OpenDatabase().GetFeatureParameters(2)["SupportsReadProtection"];

            Assert.Equal(("True", ""), (protection["Enabled"], protection["Level"]));
        }

        [Fact]
        public void FeatureWithAnAccessLevelLink_RequiresAPassword()
        {
            DataTable features = OpenDatabase().GetFeaturesForDeviceExpert(2, "");

            Assert.Equal("MinDimLevel/True DevInfo/False",
                string.Join(" ", features.Rows.Cast<DataRow>().Select(r => $"{r["Name"]}/{r["PasswordRequired"]}").OrderByDescending(s => s)));
        }

        [Fact]
        public void SupportedDrivers_FollowTheProfileVisibility()
        {
            SqliteDatabaseHandler database = OpenDatabase();
            string Versions(DataTable t) => string.Join(",", t.Rows.Cast<DataRow>().Select(r => $"{r["DeviceName"]}/{r["Version"]}").OrderBy(s => s));

            Assert.Equal("LED40 DALI/2", Versions(database.GetSupportedDrivers(ApplicationProfile.Basic)));
            Assert.Equal("LED40 DALI/2,LED75 NFC/1", Versions(database.GetSupportedDrivers(ApplicationProfile.Education)));
            Assert.Equal("LED40 DALI/2,LED40 DALI/3,LED75 NFC/1", Versions(database.GetSupportedDrivers(ApplicationProfile.Expert)));
            Assert.Equal("LED75 NFC/1", Versions(database.GetSupportedDriversByProtocol("NFC", ApplicationProfile.Education, new[] { 2 })));
            Assert.Equal(new[] { "MinDimLevel", "DevInfo", "SupportsReadProtection" },
                database.GetSupportedDriversAndItsFeaturesByProtocol("NFC", ApplicationProfile.Education).Rows.Cast<DataRow>().Select(r => (string)r["SupportedFeatures"]));
        }

        [Fact]
        public void SupportedDriversAndFeatures_CarryProtocolPackageAndReleaseDate()
        {
            DataRow nfc = OpenDatabase().GetSupportedDriversAndItsSupportedFeatures(ApplicationProfile.Education).Rows.Cast<DataRow>()
                .Single(r => (string)r["SupportedFeatures"] == "SupportsReadProtection");

            Assert.Equal((2L, 2001L, new DateTime(2021, 9, 30)), ((long)nfc["ProtocolId"], (long)nfc["PackageId"], (DateTime)nfc["ReleaseDate"]));
        }

        [Fact]
        public void SupportedDriversByProtocol_ForExpert_ListsEveryVersion()
        {
            DataTable drivers = OpenDatabase().GetSupportedDriversByProtocol("DALI", ApplicationProfile.Expert, new[] { 0 });

            Assert.Equal(new[] { "LED40 DALI/2", "LED40 DALI/3" },
                drivers.Rows.Cast<DataRow>().Select(r => $"{r["DeviceName"]}/{r["Version"]}").OrderBy(s => s));
        }

        [Fact]
        public void MemoryBankLayout_IsFoundPerBankAndVersion()
        {
            IMemoryBanksDatabaseHandler memoryBanks = MemoryBanksDatabaseHandler.Instance;

            Assert.True(memoryBanks.CheckIfMemoryBankIsSupported(12800, 1, 69));
            Assert.False(memoryBanks.CheckIfMemoryBankIsSupported(12800, 1, 70));
            MemoryBanksDatabaseHandler.ParameterValues identifier = memoryBanks.GetParameterValues(12800, 1, 69, "ProductIdentifiation_Identifier");
            Assert.Equal((8, 16), (identifier.Offset, identifier.BytesToRead));
            Assert.Null(memoryBanks.GetParameterValues(25655, 1, 56, "ProductIdentifiation_Identifier"));
        }

        [Fact]
        public void MissingDatabaseFile_IsReportedWithItsPath()
        {
            // A second application domain runs from a folder that holds the assemblies but no database.
            string folder = Path.Combine(Path.GetTempPath(), "NoDatabase" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(new Uri(typeof(DeviceDatabaseTests).Assembly.CodeBase).LocalPath), "*.dll"))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            AppDomain domain = AppDomain.CreateDomain("NoDatabase", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                FileNotFoundException e = Assert.Throws<FileNotFoundException>(() => domain.DoCallBack(ValidateDatabaseConnection));
                Assert.Equal(Path.Combine(folder, "database.db3"), e.FileName);
                Assert.Contains("database", e.Message);
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        private static void ValidateDatabaseConnection()
        {
            SqliteDatabaseHandler.Instance.ValidateDatabaseConnection();
        }
    }
}
