using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests.LauncherTests
{
    /// <summary>
    /// The start, run as the program runs: a separate process on Mono.
    /// </summary>
    public class LauncherTests
    {
        private static (int ExitCode, string Output) Launch(string arguments, string busFile = null, string tagFile = null)
        {
            var start = new ProcessStartInfo("mono", $"\"{typeof(Launcher.Program).Assembly.Location}\" {arguments}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = Path.GetTempPath()
            };
            if (busFile != null) start.EnvironmentVariables["DALI_BUS_FILE"] = busFile;
            if (tagFile != null) start.EnvironmentVariables["NFC_TAG_FILE"] = tagFile;
            using (var process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEndAsync();
                var error = process.StandardError.ReadToEndAsync();
                bool exited = process.WaitForExit(60000);
                if (!exited) process.Kill();
                process.WaitForExit();
                Assert.True(exited, output.Result + error.Result);
                return (process.ExitCode, output.Result + error.Result);
            }
        }

        [Fact]
        public void AnIdentifyOnlyRunOnTheDaliBusPreparesTheSystemAndEndsAtTheHiddenLookup()
        {
            string bus = Path.GetTempFileName();
            string workflow = Path.GetTempFileName();
            File.WriteAllText(bus, "<DaliBus><Gear Short=\"0\" Random=\"0x1A2B3C\"/></DaliBus>");
            File.WriteAllText(workflow, "fileversion=1\ndaliverify=true\n");

            var (exitCode, output) = Launch($"--protocol dali --workflow \"{workflow}\" --identify-only", bus);

            Assert.Contains("PrepareSystem", output);
            Assert.Contains("Ended: NumericConstants.Get(", output);
            Assert.Equal(70, exitCode);
        }

        [Fact]
        public void TheBasicPreparationRunsToItsEndAndSucceeds()
        {
            var (exitCode, output) = Launch("--protocol nfc --flow basic --action preparation");

            Assert.Contains("Result: Finished, succeeded", output);
            Assert.Equal(0, exitCode);
        }

        [Theory]
        [InlineData("basic", "read", "Read", "reader Zentevik LCN9620\nid 0001\n")]
        [InlineData("express", "start", "Start", "reader CR95HF\nport rs232\nid 0002\n")]
        public void TheNfcFlowsFindTheTagInTheReadersFieldAndEndAtTheHiddenFirstReaderResult(string flow, string action, string step, string reader)
        {
            string tag = Path.GetTempFileName();
            File.WriteAllText(tag, reader + "uid E0 04 01 50 12 34 56 78\nblocks 64\n");

            var (exitCode, output) = Launch($"--protocol nfc --flow {flow} --action {action}", tagFile: tag);

            Assert.Contains($"(WaitForDeviceTo{step}) ended with SuccessPurpose", output);
            Assert.Contains("Ended: NfcNativeConstants.qy(8)", output);
            Assert.Equal(70, exitCode);
        }

        [Theory]
        [InlineData("--protocol nfc", "(OpenFile) started.")]
        [InlineData("--protocol dali --flow line --execution-done DaisyChainless --configuration-mode FeatureSettings", "(SelectFeatureFile) started.")]
        public void AFlowWithAFeatureFileBuildsItsOwnMachineAndReachesItsFirstActivity(string arguments, string firstActivity)
        {
            string workflow = Path.GetTempFileName();
            File.WriteAllText(workflow, "fileversion=1\ndaliverify=true\n");

            var (exitCode, output) = Launch($"{arguments} --workflow \"{workflow}\" --file \"{workflow}\"");

            Assert.Contains(firstActivity, output);
            Assert.Contains("Ended: ConstantPool.GetInt(0)", output);
            Assert.Equal(70, exitCode);
        }

        [Fact]
        public void AWorkflowFileTheParserRejectsIsAnInvalidWorkflowFile()
        {
            string workflow = Path.GetTempFileName();
            File.WriteAllText(workflow, "fileversion=1\ndaliverify=yes\n");

            var (exitCode, output) = Launch($"--protocol dali --workflow \"{workflow}\"");

            Assert.Contains("daliverify=yes", output);
            Assert.Equal(66, exitCode);
        }

        [Theory]
        [InlineData("--protocol dmx", "Unknown protocol 'dmx'")]
        [InlineData("--protocol nfc --flow basic --action initialize", "The basic flow has no action 'initialize'.")]
        public void AWrongCommandLineShowsTheUsage(string arguments, string message)
        {
            var (exitCode, output) = Launch(arguments);

            Assert.Contains(message, output);
            Assert.Contains("usage:", output);
            Assert.Equal(64, exitCode);
        }

        [Fact]
        public void EveryFeaturePlugInLoadsBesideTheStart()
        {
            // PluginLoader in the tests' folder, which holds every part, finds every plug-in assembly; each lies beside the start too.
            string testsFolder = Path.GetDirectoryName(typeof(LauncherTests).Assembly.Location);
            string configuration = Path.GetFileName(Path.GetDirectoryName(testsFolder));
            string startFolder = Path.GetFullPath(Path.Combine(testsFolder, "..", "..", "..", "..", "106_Launcher", "bin", configuration, "net48"));
            var plugIns = (IEnumerable)typeof(FeaturesHandler.Activity.OpenFileActivity).Assembly.GetType("PluginLoader", true).GetProperty("Plugins").GetValue(null);
            var plugInFiles = plugIns.Cast<object>().Select(plugIn => Path.GetFileName(plugIn.GetType().Assembly.Location)).Distinct().ToList();

            Assert.Equal(80, plugInFiles.Count);
            Assert.Empty(plugInFiles.Where(file => !File.Exists(Path.Combine(startFolder, file))));
        }
    }
}
