using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests.LauncherTests
{
    /// <summary>
    /// The NFC Basic and Express flows through the start, with a tag in the simulated reader's field.
    /// </summary>
    public class NfcFlowTests
    {
        [Theory]
        [InlineData("basic", "read", "Read", "reader Zentevik LCN9620\nid 0001\n")]
        [InlineData("express", "start", "Start", "reader CR95HF\nport rs232\nid 0002\n")]
        public void TheFlowFindsTheTagAndEndsAtTheHiddenFirstReaderResult(string flow, string action, string step, string reader)
        {
            string tag = Path.GetTempFileName();
            File.WriteAllText(tag, reader + "uid E0 04 01 50 12 34 56 78\nblocks 64\n");
            var start = new ProcessStartInfo("mono", $"\"{typeof(Launcher.Program).Assembly.Location}\" --protocol nfc --flow {flow} --action {action}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = Path.GetTempPath()
            };
            start.EnvironmentVariables["NFC_TAG_FILE"] = tag;
            using (var process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEndAsync();
                var error = process.StandardError.ReadToEndAsync();
                bool exited = process.WaitForExit(30000);
                if (!exited)
                    process.Kill();
                process.WaitForExit();

                Assert.Contains($"(WaitForDeviceTo{step}) ended with SuccessPurpose", output.Result);
                Assert.Contains("Ended: NfcNativeConstants.qy(8)", error.Result);
                Assert.True(exited);
                Assert.Equal(70, process.ExitCode);
            }
        }
    }
}
