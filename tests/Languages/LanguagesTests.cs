using System;
using System.Linq;
using System.Reflection;
using global::Languages;
using global::Languages.Resources;
using Xunit;

namespace Tests.LanguagesTests
{
    public class LanguagesTests
    {
        // The error catalogue numbers its texts with ConstantPool, a hidden lookup: building it ends there.
        [Fact]
        public void CatalogueJobsEndAtTheHiddenConstantPool()
        {
            Action[] jobs =
            {
                () => global::Languages.Languages.PrefixWithErrorNumber(ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoDeviceFound),
                () => global::Languages.Languages.GetEnglishResourceTextFromResource("DeviceLayer_Activity_IdentifyDeviceActivity_NoDeviceFound"),
                () => global::Languages.Languages.GetAllErrorCodeSolutions(),
            };
            foreach (var job in jobs)
            {
                var e = Assert.Throws<TypeInitializationException>(job);
                Assert.Equal("ConstantPool.GetInt(0)", Assert.IsType<NotSupportedException>(e.InnerException).Message);
            }
        }

        [Fact]
        public void CsvRowHoldsCodesAndTextsWithPlainLineBreaks()
        {
            var row = new ErrorCodeSolution(3, 142, "No device" + Environment.NewLine + "found.", "Cable loose.", string.Empty).GetCsvRow();

            Assert.Equal(new[] { "3", "142", "No device\nfound.", "Cable loose.", "" }, row);
        }

        // Every designer (public sets and the internal cause/solution sets) finds its .resx under the
        // base name it asks for, and every key it reads has a text.
        [Fact]
        public void EveryStringSetReadsATextForEachKey()
        {
            var sets = typeof(ComponentStrings).Assembly.GetTypes().Where(t => t.Namespace == "Languages.Resources").ToList();
            Assert.Equal(11, sets.Count);
            foreach (var p in sets.SelectMany(t => t.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(p => p.PropertyType == typeof(string)))
            {
                Assert.False(string.IsNullOrWhiteSpace((string)p.GetValue(null)), p.DeclaringType.Name + "." + p.Name);
            }
            Assert.Equal("Feature file chosen: a.xml.", string.Format(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileChosenMessage, "a.xml"));
            Assert.Equal("Invalid line 4 in file w.txt", string.Format(WorkflowStrings.WorkflowFileParser_InvalidLineInFile, 4, "w.txt"));
        }
    }
}
