using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using CommLayerInterface;
using DevLayer.Activity;
using FeatureGenerics.ViewModel;
using WorkflowDataHandler;
using Xunit;

namespace Tests.WorkflowDataHandlerTests
{
    /// <summary>
    /// Workflow files as the start reads them: parsed for a protocol, copied into a
    /// WorkflowConfiguration and validated; feature data exported and written into the data log.
    /// </summary>
    public class WorkflowDataHandlerTests
    {
        private static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "wdh_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static WorkflowFileParser Parse(CommType commType, params string[] lines)
        {
            var file = Path.Combine(NewFolder(), "workflow.txt");
            File.WriteAllLines(file, lines);
            var parser = new WorkflowFileParser();
            parser.ParseWorkflowFile(file, commType);
            return parser;
        }

        private static WorkflowConfiguration CopyFlags(WorkflowFileParser p)
        {
            return new WorkflowConfiguration
            {
                WriteAndVerify = p.WriteAndVerify, IdentifyAlways = p.IdentifyAlways, MultipleDeviceConfiguring = p.MultipleDeviceConfiguring,
                CommissionAll = p.CommissionAll, CheckDeviceModel = p.CheckDeviceModel, DaliFactoryNew = p.DaliFactoryNew,
                EcoFactoryLinkEnabled = p.EcoFactoryLinkEnabled, EcoFactoryLinkOutputLocation = p.EcoFactoryLinkOutputLocation,
                CheckDevicePresent = p.CheckDevicePresent, CheckDeviceNameOnly = p.CheckDeviceNameOnly, NoCheckDeviceNameAnd12NC = p.NoCheckDeviceNameAnd12NC,
            };
        }

        [Fact]
        public void DaliFileIsParsedAndValidated()
        {
            var parser = Parse(CommType.DALI, "# DALI line", "FileVersion=1", "  DaliVerify = True", "dalicommissionall=true",
                "checkdevicemodel=nameonly", "dalicheckdevicepresent=false", "", "ecofactorylinkoutputlocation=/tmp");

            Assert.True(parser.WriteAndVerify && parser.CommissionAll && parser.CheckDeviceNameOnly);
            Assert.False(parser.CheckDeviceModel || parser.CheckDevicePresent || parser.IdentifyAlways || parser.DaliFactoryNew);
            Assert.False(parser.EcoFactoryLinkEnabled); // the NFC-only key keeps its default for DALI

            var configuration = CopyFlags(parser);
            WorkflowFileValidatorStrategy.GetWorkflowFileValidator(CommType.DALI).ValidateWorkflowFileForProtocol(configuration);
            Assert.True(configuration.IsValid);
            Assert.Equal(string.Empty, configuration.ErrorMessage);
        }

        [Fact]
        public void NfcFileIsParsedAndTheEcoFactoryLinkOverridesTheDaliOptions()
        {
            var output = NewFolder().ToLowerInvariant(); // the parser lowercases every line, values included
            Directory.CreateDirectory(output);
            var parser = Parse(CommType.NFC, "daliidentifyalways=true", "checkdevicemodel=false", "ecofactorylinkoutputlocation=" + output);

            Assert.False(parser.IdentifyAlways); // dali* keys keep their defaults for NFC
            Assert.True(parser.NoCheckDeviceNameAnd12NC && parser.EcoFactoryLinkEnabled);
            Assert.Equal(output, parser.EcoFactoryLinkOutputLocation);

            var configuration = CopyFlags(parser);
            configuration.WriteAndVerify = configuration.MultipleDeviceConfiguring = true;
            WorkflowFileValidatorStrategy.GetWorkflowFileValidator(CommType.Nfc).ValidateWorkflowFileForProtocol(configuration);
            Assert.True(configuration.IsValid);
            Assert.False(configuration.WriteAndVerify || configuration.MultipleDeviceConfiguring);
        }

        [Fact]
        public void WithoutAFileEveryOptionKeepsItsDefault()
        {
            var parser = new WorkflowFileParser();
            parser.ParseWorkflowFile(null, CommType.DALI);

            Assert.True(parser.CheckDeviceModel && parser.CheckDevicePresent && parser.AllMandatoryFieldsProvided);
            Assert.False(parser.WriteAndVerify || parser.EcoFactoryLinkEnabled || parser.CheckDeviceNameOnly);
        }

        [Fact]
        public void FaultyFilesAreRejectedWithTheirMessage()
        {
            var cases = new Dictionary<string, string[]>
            {
                { "Invalid line a=b=c in file ", new[] { "a=b=c" } },
                { "Invalid parameter in line dalifactorynew = of file ", new[] { "dalifactorynew =" } },
                { "Invalid parameter arguments in command: yes", new[] { "daliverify=yes" } },
                { "Invalid parameter arguments in command: maybe", new[] { "checkdevicemodel=maybe" } },
                { "Too many parameters in line dalispeed:fast", new[] { "dalispeed=fast" } },
            };
            foreach (var c in cases)
            {
                var e = Assert.Throws<ArgumentException>(() => Parse(CommType.DALI, c.Value));
                Assert.StartsWith(c.Key, e.Message);
            }
        }

        // Every invalid outcome (and a missing file) is numbered by Languages.PrefixWithErrorNumber,
        // whose error catalogue is built from the hidden ConstantPool lookup.
        [Fact]
        public void InvalidResultsEndAtTheHiddenConstantPool()
        {
            var conflicting = new WorkflowConfiguration { CommissionAll = true, DaliFactoryNew = true };
            var missingEcoFolder = new WorkflowConfiguration { EcoFactoryLinkEnabled = true, EcoFactoryLinkOutputLocation = "/no/such/folder" };
            Action[] jobs =
            {
                () => WorkflowFileValidatorStrategy.GetWorkflowFileValidator(CommType.DALI).ValidateWorkflowFileForProtocol(conflicting),
                () => WorkflowFileValidatorStrategy.GetWorkflowFileValidator(CommType.NFC).ValidateWorkflowFileForProtocol(missingEcoFolder),
                () => WorkflowFileValidatorStrategy.GetWorkflowFileValidator(CommType.USB).ValidateWorkflowFile(new WorkflowConfiguration()),
                () => new WorkflowFileParser().ParseWorkflowFile(Path.Combine(NewFolder(), "missing.txt"), CommType.DALI),
            };
            foreach (var job in jobs)
            {
                var e = Assert.Throws<TypeInitializationException>(job);
                Assert.Equal("ConstantPool.GetInt(0)", Assert.IsType<NotSupportedException>(e.InnerException).Message);
            }
        }

        private static List<SerializedFeatureItemData> LampFeature()
        {
            var dim = new SerializedFeatureItemData("dim", "", "", new List<SerializedFeatureItemData> { new SerializedFeatureItemData("level", "80", "%") });
            return new List<SerializedFeatureItemData>
            {
                new SerializedFeatureItemData("lamp", "", "", new List<SerializedFeatureItemData> { dim, new SerializedFeatureItemData("busName", "A"), new SerializedFeatureItemData("_max_value", "100") }),
            };
        }

        [Fact]
        public void CsvExportWritesNameUnitAndValueRows()
        {
            var path = Path.Combine(NewFolder(), "out");
            SerializedFeatureItemDataExporterFactory.CreateExporter(FileFormat.CSV).Export(LampFeature(), path);

            Assert.Equal(new[] { "lamp::level,lamp::busName,lamp::_max_value,", "%,,,", "80,A,100," }, File.ReadAllLines(path + ".csv"));
        }

        [Fact]
        public void XmlExportWritesTheTreeWithCamelCasedNames()
        {
            var path = Path.Combine(NewFolder(), "sub", "out");
            SerializedFeatureItemDataExporterFactory.CreateExporter(FileFormat.XML).Export(LampFeature(), path);

            var doc = new XmlDocument();
            doc.Load(path + ".xml");
            Assert.Equal("80", doc.SelectSingleNode("/commissioning_data/Lamp/Dim/Level").InnerText);
            Assert.Equal("100", doc.SelectSingleNode("/commissioning_data/Lamp/RestrictionmaxValue").InnerText);

            var e = Assert.Throws<ArgumentException>(() => new SerializedFeatureItemDataXmlExporter().Export(LampFeature(), " "));
            Assert.Equal("You should provide an .xml file for the data and save to this path.", e.Message);
        }

        [Fact]
        public void XmlExportEncodesTheAmpersandOfAnInvertedQuestionMark()
        {
            var path = Path.Combine(NewFolder(), "out");
            var data = new List<SerializedFeatureItemData> { new SerializedFeatureItemData("lamp", "", "", new List<SerializedFeatureItemData> { new SerializedFeatureItemData("r¿d", "7") }) };
            SerializedFeatureItemDataExporterFactory.CreateExporter(FileFormat.XML).Export(data, path);

            var doc = new XmlDocument();
            doc.Load(path + ".xml");
            var node = doc.SelectSingleNode("/commissioning_data/Lamp").FirstChild;
            Assert.Equal("R&d", XmlConvert.DecodeName(node.Name));
            Assert.Equal("7", node.InnerText);
        }

        [Fact]
        public void DataLoggingWritesTheDeviceFeaturesAndResult()
        {
            var log = new Datalogging { Version = 2 };
            log.Device.DeviceInfo.DeviceName = "LED25";
            log.Device.Features = new SerializedFeatureItemDataXmlExporter().Export(LampFeature()).Cast<XmlNode>().ToArray();
            log.Device.ConfigurationData.Protocol = CommType.Dali;
            log.Device.ConfigurationData.ConfigurationResult = ConfigurationResult.Passed;
            log.Device.ConfigurationData.WorkflowConfiguration = new DataloggingWorkflowConfiguration { Verify = "true" };
            var file = Path.Combine(NewFolder(), "log.xml");
            using (var stream = File.Create(file))
                new XmlSerializer(typeof(Datalogging)).Serialize(stream, log);

            var doc = new XmlDocument();
            doc.Load(file);
            Assert.Equal("2", doc.SelectSingleNode("/Datalogging/@Version").Value);
            Assert.Equal("LED25", doc.SelectSingleNode("/Datalogging/Device/DeviceInfo/DeviceName").InnerText);
            Assert.Equal("80", doc.SelectSingleNode("/Datalogging/Device/Features/Feature/Lamp/Dim/Level").InnerText);
            Assert.Null(doc.SelectSingleNode("//BusName")); // the log leaves out bus names
            Assert.Equal("DALI", doc.SelectSingleNode("//ConfigurationData/Protocol").InnerText);
            Assert.Equal("Passed", doc.SelectSingleNode("//ConfigurationData/ConfigurationResult").InnerText);
            Assert.Equal("-", doc.SelectSingleNode("//ConfigurationData/WorkflowConfiguration/IdentifyAlways").InnerText);
        }
    }
}
