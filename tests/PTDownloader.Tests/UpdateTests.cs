using System;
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
        // Serves AgGuide.zip, holding an AgGuide.exe, on 127.0.0.1 with the given Last-Modified; without a zip, 404.
        private sealed class UpdateServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();

            public string Url { get; }

            public UpdateServer(byte[] zip, DateTime lastModified)
            {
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
                            response.StatusCode = zip == null ? 404 : 200;
                            response.Headers.Add("Last-Modified", lastModified.ToUniversalTime().ToString("r"));
                            response.Close(zip ?? new byte[0], false);
                        }
                        catch (Exception)
                        {
                            // The listener stopped, or the client closed the response without reading it.
                        }
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose() => listener.Close();
        }

        private static byte[] NewAgGuideZip()
        {
            using (MemoryStream stream = new MemoryStream())
            {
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
            File.SetLastWriteTime(folder.PathOf("AgGuide/AgGuide.exe"), lastWrite);
        }

        private static string[] ClickUpdate(bool force, bool waitForFullBar = false)
        {
            using (frm_Main form = TestFolder.ShowMainWindow())
            {
                TestFolder.Find<CheckBox>(form, "chkForceDownload").Checked = force;
                TestFolder.Find<Button>(form, "btnUpdate").PerformClick();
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
            DateTime localDate = DateTime.Now.AddDays(-3);
            using (UpdateServer server = new UpdateServer(NewAgGuideZip(), webDate))
            using (TestFolder folder = new TestFolder(server.Url))
            {
                WriteOldAgGuide(folder, localDate);

                string[] status = ClickUpdate(false, true);

                Assert.Contains("AgGuide updated", status);
                Assert.True(File.Exists(folder.PathOf("Archive/AgGuide_" + webDate.ToString("yyyyMMddHHmm") + ".zip")));
                Assert.Equal("old AgGuide", File.ReadAllText(folder.PathOf("Archive/PreviousVersions/AgGuide_" + localDate.ToString("yyyyMMddHHmm") + ".exe")));
                Assert.Single(Directory.GetFiles(folder.PathOf("Archive/PreviousVersions"), "AgGuideSettings_*.xml"));
                Assert.True(File.Exists(folder.PathOf("AgGuide/AgGuideSettings.xml")));
                Assert.Equal("new AgGuide", File.ReadAllText(folder.PathOf("AgGuide/AgGuide.exe")));
            }
        }

        [Theory]
        [InlineData(true, true, false, "No new AgGuide v6 updates", false)]
        [InlineData(true, true, true, "AgGuide updated", true)]
        [InlineData(true, false, false, "No local AgGuide file.", true)]
        [InlineData(false, true, false, null, false)]
        public void UpdateBranches(bool webFileServed, bool localExe, bool force, string expectedLine, bool downloaded)
        {
            // The web file is a day older than the local one.
            DateTime localDate = DateTime.Now.AddDays(-3);
            using (UpdateServer server = new UpdateServer(webFileServed ? NewAgGuideZip() : null, localDate.AddDays(-1)))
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
                    Assert.Contains(expectedLine, status);
                }
                Assert.Equal(downloaded, Directory.GetFiles(folder.PathOf("Archive"), "AgGuide_*.zip").Any());
                Assert.Equal(downloaded ? "new AgGuide" : "old AgGuide", File.ReadAllText(folder.PathOf("AgGuide/AgGuide.exe")));
            }
        }
    }
}
