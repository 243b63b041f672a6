/*
 * Tests for the main window: the paths derived from the AgGuide folder setting, the log written on
 * close, and starting the program from its button. The last two run in a TestFolder, which is
 * disposed when each test ends.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PTDownloader.Properties;
using Xunit;

namespace PTDownloader.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void PathsFollowTheChosenAgGuideFolder()
        {
            // The indexer sets the value without saving it, and updateGlobalVariables then derives
            // every path from it.
            Settings.Default["agGuidePath"] = "D:\\Farm";
            GlobalVariables.updateGlobalVariables();

            Assert.Equal("D:\\Farm\\Archive\\", GlobalVariables.precisionArchive);
            Assert.Equal("D:\\Farm\\Archive\\PreviousVersions\\", GlobalVariables.precisionPreviousVersions);
            // The archive of previous versions and the settings backup are the same folder.
            Assert.Equal("D:\\Farm\\Archive\\PreviousVersions\\", GlobalVariables.precisionSettingsBackup);
            Assert.Equal("D:\\Farm\\AgGuide\\AgGuide.exe", GlobalVariables.agguidev6PathProgram);
            Assert.Equal("D:\\Farm\\AgGuidev4_5\\AgGuide.exe", GlobalVariables.agguidev45PathProgram);
        }

        [Fact]
        public void ClosingTheWindowWritesTheRunToTheLog()
        {
            using (TestFolder folder = new TestFolder())
            {
                frm_Main form = TestFolder.ShowMainWindow();
                GlobalVariables.statusLines.Add("A line of this run");
                form.Close();

                string[] log = File.ReadAllLines(folder.PathOf("PTDownloaderLog.txt"));
                // The log starts with a line ending in ": PTDownloader ran", holds this run's
                // status lines and ends with a line of dashes.
                Assert.EndsWith(": PTDownloader ran", log.First());
                Assert.Contains("A line of this run", log);
                Assert.StartsWith("-----", log.Last());
            }
        }

        [Fact]
        public void OpenAgGuideStartsTheExeInTheAgGuideFolder()
        {
            using (TestFolder folder = new TestFolder())
            {
                string exe = folder.PathOf("AgGuide/AgGuide.exe");
                // touch resolves started against the working directory, so the later check passes
                // only if the program starts in the test folder.
                File.WriteAllText(exe, "#!/bin/sh\ntouch started\n");
                // Without the execute bit the script could not be started.
                Process.Start("chmod", "+x " + exe).WaitForExit();

                using (frm_Main form = TestFolder.ShowMainWindow())
                {
                    TestFolder.Find<Button>(form, "btnOpenAgGuide").PerformClick();
                    // The process starts without blocking the click, so the check is repeated
                    // until the file appears.
                    TestFolder.WaitFor(() => File.Exists(folder.PathOf("started")));
                }
            }
        }
    }
}
