/*
 * Tests for the update button, run against a local HTTP server and a TestFolder. Each test sets
 * the age of the local AgGuide.exe and of the web file, clicks Update and then checks the status
 * lines, the zips in Archive, the backups and the exe that remains. The Last-Modified header of
 * the server decides whether the web file counts as newer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PTDownloader.Tests
{
    public class UpdateTests
    {
        // Serves a zip holding an AgGuide.exe, on 127.0.0.1 with the given Last-Modified, to the first zipRequests requests; then 404.
        private sealed class UpdateServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();

            public string Url { get; }

            public UpdateServer(DateTime lastModified, int zipRequests = int.MaxValue)
            {
                // Binding to port 0 lets the system pick a free port. The probe is then stopped so
                // that HttpListener can take that port, and Url is built from it.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                listener.Prefixes.Add(Url);
                listener.Start();
                new Thread(() =>
                {
                    while (listener.IsListening)
                    {
                        try
                        {
                            HttpListenerResponse response = listener.GetContext().Response;
                            // The test is done before the decrement: with zipRequests 1, the first
                            // request gets 200 and leaves 0, and every later request gets 404.
                            // int.MaxValue in practice means always served.
                            bool served = zipRequests-- > 0;
                            response.StatusCode = served ? 200 : 404;
                            // Every response, a 404 included, carries the date. The "r" format
                            // writes RFC 1123 text labelled GMT, so the time is converted to UTC
                            // first.
                            response.Headers.Add("Last-Modified", lastModified.ToUniversalTime().ToString("r"));
                            // A 404 ends with an empty body.
                            response.Close(served ? NewAgGuideZip() : new byte[0], false);
                        }
                        catch (Exception)
                        {
                            // The listener stopped, or the client closed the response without reading it.
                        }
                    }
                }) { IsBackground = true }.Start();
            }

            /// <summary>
            /// Closing the listener makes the waiting GetContext throw and IsListening turn false,
            /// which ends the serving thread.
            /// </summary>
            public void Dispose() => listener.Close();
        }

        private static byte[] NewAgGuideZip()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The archive has to be disposed before ToArray, because disposing it writes the
                // rest of the zip to the stream.
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create))
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("AgGuide.exe").Open()))
                {
                    writer.Write("new AgGuide");
                }
                return stream.ToArray();
            }
        }

        private static void WriteOldAgGuide(TestFolder folder, DateTime lastWrite)
        {
            File.WriteAllText(folder.PathOf("AgGuide/AgGuide.exe"), "old AgGuide");
            // The write time is the local date that the update compares with the web date, and it
            // also names the backup copy.
            File.SetLastWriteTime(folder.PathOf("AgGuide/AgGuide.exe"), lastWrite);
        }

        private static string[] ClickUpdate(bool force, bool waitForFullBar = false)
        {
            using (frm_Main form = TestFolder.ShowMainWindow())
            {
                TestFolder.Find<CheckBox>(form, "chkForceDownload").Checked = force;
                TestFolder.Find<Button>(form, "btnUpdate").PerformClick();
                // Progress reaches the bar through BeginInvoke, so a full bar is polled for rather
                // than expected at once after the click.
                if (waitForFullBar)
                {
                    TestFolder.WaitFor(() => TestFolder.Find<ProgressBar>(form, "progressBar").Value == 100);
                }
                return TestFolder.Find<ListBox>(form, "lstStatus").Items.Cast<string>().ToArray();
            }
        }

        [Fact]
        public void UpdateArchivesTheZipBacksUpTheOldFilesAndUnzipsTheNewExe()
        {
            DateTime webDate = DateTime.Now;
            // The web file is three days newer than the local one, so the update runs without
            // Force download.
            DateTime localDate = DateTime.Now.AddDays(-3);
            using (UpdateServer server = new UpdateServer(webDate))
            using (TestFolder folder = new TestFolder(server.Url))
            {
                WriteOldAgGuide(folder, localDate);

                string[] status = ClickUpdate(false, true);

                Assert.Contains("AgGuide updated", status);
                Assert.True(File.Exists(folder.PathOf("Archive/AgGuideUpdate_" + webDate.ToString("yyyyMMddHHmm") + ".zip")));
                // The old exe is kept under its own write time, formatted as yyyyMMddHHmm.
                Assert.Equal("old AgGuide", File.ReadAllText(folder.PathOf("Archive/PreviousVersions/AgGuide_" + localDate.ToString("yyyyMMddHHmm") + ".exe")));
                Assert.Single(Directory.GetFiles(folder.PathOf("Archive/PreviousVersions"), "AgGuideSettings_*.xml"));
                Assert.True(File.Exists(folder.PathOf("AgGuide/AgGuideSettings.xml")));
                Assert.Equal("new AgGuide", File.ReadAllText(folder.PathOf("AgGuide/AgGuide.exe")));
            }
        }

        /// <summary>
        /// The rows cover these cases: an older web file without force, which changes nothing; the
        /// same file with force, which installs it; no local exe; a server that never serves the
        /// zip and gives no "V6 Web file" line; and a zip served only once, which ends in "Download
        /// failed: " with the old exe kept.
        /// </summary>
        [Theory]
        [InlineData(int.MaxValue, true, false, "No new AgGuide v6 updates", false)]
        [InlineData(int.MaxValue, true, true, "AgGuide updated", true)]
        [InlineData(int.MaxValue, false, false, "No local AgGuide file.", true)]
        [InlineData(0, true, false, null, false)]
        [InlineData(1, true, true, "Download failed: ", false)]
        public void UpdateBranches(int zipRequests, bool localExe, bool force, string expectedLine, bool downloaded)
        {
            // The web file is a day older than the local one.
            DateTime localDate = DateTime.Now.AddDays(-3);
            using (UpdateServer server = new UpdateServer(localDate.AddDays(-1), zipRequests))
            using (TestFolder folder = new TestFolder(server.Url))
            {
                if (localExe)
                {
                    WriteOldAgGuide(folder, localDate);
                }

                string[] status = ClickUpdate(force);

                if (expectedLine == null)
                {
                    Assert.DoesNotContain(status, line => line.StartsWith("V6 Web file"));
                }
                else
                {
                    Assert.Contains(status, line => line.StartsWith(expectedLine));
                }
                // Only a zip with content counts as downloaded; an empty AgGuideUpdate file may
                // still exist.
                Assert.Equal(downloaded, Directory.GetFiles(folder.PathOf("Archive"), "AgGuideUpdate_*.zip").Any(zip => new FileInfo(zip).Length > 0));
                Assert.Equal(downloaded ? "new AgGuide" : "old AgGuide", File.ReadAllText(folder.PathOf("AgGuide/AgGuide.exe")));
            }
        }

        [Fact]
        public void CancellingTheCloseOfARunningAgGuideStopsTheUpdate()
        {
            using (UpdateServer server = new UpdateServer(DateTime.Now))
            using (TestFolder folder = new TestFolder(server.Url))
            using (System.Windows.Forms.Timer cancel = new System.Windows.Forms.Timer { Interval = 300, Enabled = true })
            {
                WriteOldAgGuide(folder, DateTime.Now.AddDays(-3));
                // The copied sleep runs as AgGuide for 60 seconds, so the update finds a running
                // program and asks to close it.
                File.Copy("/bin/sleep", folder.PathOf("AgGuide/AgGuide"));
                Process agGuide = Process.Start(folder.PathOf("AgGuide/AgGuide"), "60");
                // Answers each message box with Cancel.
                cancel.Tick += (s, e) => Application.OpenForms.Cast<Form>().LastOrDefault(form => !(form is frm_Main))?.Close();

                string[] status;
                try
                {
                    status = ClickUpdate(false);
                }
                finally
                {
                    // Killing the process in finally ensures the sleep does not outlive a failed
                    // or thrown test.
                    agGuide.Kill();
                }

                // Cancelling leaves the run without an install and leaves the old exe in place.
                Assert.DoesNotContain("AgGuide updated", status);
                Assert.Equal("old AgGuide", File.ReadAllText(folder.PathOf("AgGuide/AgGuide.exe")));
            }
        }
    }
}
