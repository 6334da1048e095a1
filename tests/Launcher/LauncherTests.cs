using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests.LauncherTests
{
    /// <summary>
    /// The start, run as the program runs: a separate process on Mono.
    /// </summary>
    public class LauncherTests
    {
        private static (int ExitCode, string Output) Launch(string arguments, string busFile = null)
        {
            var start = new ProcessStartInfo("mono", $"\"{typeof(Launcher.Program).Assembly.Location}\" {arguments}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = Path.GetTempPath()
            };
            if (busFile != null) start.EnvironmentVariables["DALI_BUS_FILE"] = busFile;
            using (var process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                return (process.ExitCode, output);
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

        [Fact]
        public void AWrongCommandLineShowsTheUsage()
        {
            var (exitCode, output) = Launch("--protocol dmx");

            Assert.Contains("Unknown protocol 'dmx'", output);
            Assert.Contains("usage:", output);
            Assert.Equal(64, exitCode);
        }
    }
}
