using System;
using System.IO;
using FileHandler;
using FileHandler.MemoryMap;
using Xunit;

namespace FileHandlerTests
{
    public class MemoryMapperTests
    {
        private const string Map = "<MemoryMap BigEndian=\"true\"><DataContainer DC=\"0xCF06\" DCName=\"Mtp\">"
            + "<Item Identifier=\"Voltages\" Addr=\"0x16\" Size=\"2\" Count=\"5\"/><Item Identifier=\"BinSet\" Addr=\"37\" Size=\"1\" Count=\"1\"/>"
            + "</DataContainer></MemoryMap>";

        [Fact]
        public void MemoryMap_FindsFieldsByNameAndByAddress()
        {
            var mapper = new MemoryMapper();
            mapper.Initialize(Map);

            Assert.True(mapper.BigEndian);
            MemoryMapItem item = mapper.GetItem("Mtp", "Voltages");
            Assert.Equal((0xCF06, 0x16, 2, 5), (item.DC, item.Addr, item.Size, item.Count));
            Assert.Equal(("Mtp", "BinSet"), (mapper.GetItem(0xCF06, 37).DCName, mapper.GetItem(0xCF06, 37).Identifier));
            Assert.False(mapper.ItemExists("Mtp", "Unknown"));
            Assert.Null(mapper.GetItem(0xCF06, 0x17));
        }

        [Fact]
        public void MemoryMapFile_ReplacesTheMapAndRefusesEncryptedFiles()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<MemoryMap><DataContainer DC=\"0\" DCName=\"MB0\"><Item Identifier=\"Gtin\" Addr=\"3\" Size=\"6\" Count=\"1\"/></DataContainer></MemoryMap>");
            var mapper = new MemoryMapper();
            mapper.Initialize(Map);

            mapper.Initialize(path, false);

            Assert.False(mapper.BigEndian);
            Assert.True(mapper.ItemExists("MB0", "Gtin"));
            Assert.False(mapper.ItemExists("Mtp", "Voltages"));
            Assert.Throws<NotSupportedException>(() => mapper.Initialize(path, true));
            Assert.Contains("lacks Count", Assert.Throws<FormatException>(() => mapper.Initialize("<MemoryMap><DataContainer DC=\"0\"><Item Addr=\"1\" Size=\"1\"/></DataContainer></MemoryMap>")).Message);
            File.Delete(path);
        }
    }

    public class FileAccessorTests
    {
        public class Settings
        {
            public string Name { get; set; }
            public int Level { get; set; }
        }

        [Fact]
        public void XmlFile_RoundTripsAndRefusesAnotherRootType()
        {
            INonStaticFileAccessor accessor = new NonStaticFileAccessor();
            string path = Path.GetTempFileName();

            accessor.SaveObjectToXml(path, new Settings { Name = "Hall", Level = 254 }, typeof(Settings));
            var loaded = (Settings)accessor.Load(path, typeof(Settings));

            Assert.Equal(("Hall", 254), (loaded.Name, loaded.Level));
            // The schedule loader falls back to another type on exactly this exception.
            Assert.Throws<InvalidOperationException>(() => accessor.Load(path, typeof(string[])));
            Assert.Throws<NotSupportedException>(() => accessor.SerializeObjectAndEncrypt(loaded, path));
            File.Delete(path);
        }
    }
}
