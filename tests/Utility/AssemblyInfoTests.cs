using System;
using System.IO;
using global::Utility;
using Xunit;

namespace Tests.UtilityParts
{
    public class AssemblyInfoTests
    {
        [Fact]
        public void BuildTimeIsReadFromTheAssemblyHeader()
        {
            var assembly = typeof(Conversion).Assembly;
            var built = AssemblyInfo.GetBuildDateTime(assembly);
            Assert.InRange(built, File.GetLastWriteTime(assembly.Location).AddDays(-1), DateTime.Now.AddMinutes(1));
        }
    }
}
