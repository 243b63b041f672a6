/*
 * Builds a throwaway folder under the temp path with an AgGuide settings file and an
 * Archive/PreviousVersions folder, then points the app settings and working directory at it and
 * refreshes GlobalVariables. Tests show the main window with ShowMainWindow, find controls with
 * Find and poll with WaitFor. Dispose restores the working directory and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using PTDownloader.Properties;
using Xunit;

namespace PTDownloader.Tests
{
    // A temporary AgGuide folder that the settings point at, also the working folder, for one test.
    public sealed class TestFolder : IDisposable
    {
        private readonly string previousDirectory = Environment.CurrentDirectory;

        /// <summary>
        /// A new Guid per instance gives each test its own folder.
        /// </summary>
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "PTDownloader.Tests." + Guid.NewGuid().ToString("N"));

        public TestFolder(string webURL = "http://127.0.0.1:9/")
        {
            Directory.CreateDirectory(PathOf("AgGuide"));
            Directory.CreateDirectory(PathOf("Archive/PreviousVersions"));
            File.WriteAllText(PathOf("AgGuide/AgGuideSettings.xml"), "<settings />");
            Environment.CurrentDirectory = Root;

            // The window's Load checks the internet: a dead proxy on loopback keeps that check on this machine.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9", true);
            Settings.Default["agGuidePath"] = Root;
            Settings.Default["webURL"] = webURL;
            // A web file named otherwise than the AgGuide process.
            Settings.Default["agGuidev6WebFilename"] = "AgGuideUpdate.zip";
            // Runs after the settings writes so GlobalVariables reads the new values; the clears
            // drop status and log lines left by earlier tests.
            GlobalVariables.updateGlobalVariables();
            GlobalVariables.statusLines.Clear();
            GlobalVariables.log.Clear();
        }

        public string PathOf(string relativePath) => Path.Combine(Root, relativePath);

        /// <summary>
        /// Searches nested containers; Single throws unless exactly one control has the name.
        /// </summary>
        public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        public static frm_Main ShowMainWindow()
        {
            frm_Main form = new frm_Main();
            form.Show();
            // Lets the Load handler run before the form is returned.
            Application.DoEvents();
            return form;
        }

        public static void WaitFor(Func<bool> condition)
        {
            // Polls up to 100 times at 100 ms, about ten seconds, pumping messages; the final
            // assert fails the test on timeout.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            Assert.True(condition());
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previousDirectory;
            Directory.Delete(Root, true);
        }
    }
}
