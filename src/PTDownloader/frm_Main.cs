/*
 * Main window for updating AgGuide. On load it shows the chosen folder and the connection and ping
 * results, its buttons choose the folder, run the update and start the program, and closing it
 * writes the log. Status text goes through the shared GlobalVariables.statusLines list: ShowStatus
 * copies it into the list box after each step that can add to it, and on close it is appended to
 * GlobalVariables.log.
 */
using System;
using System.Windows.Forms;
using PTDownloader.Properties;

namespace PTDownloader
{
    public partial class frm_Main : Form
    {
        public frm_Main()
        {
            InitializeComponent();
        }

        private void frm_Main_Load(object sender, EventArgs e)
        {
            lblAgGuidePath.Text = GlobalVariables.precisionFolder;

            GlobalVariables.statusLines.Add(Internet.CheckForInternetConnection() ? "Internet connection" : "No internet connection");
            // new Uri throws if webURL is not an absolute address, so the ping line needs a full
            // URL in the settings.
            string host = new Uri(Settings.Default.webURL).Host;
            GlobalVariables.statusLines.Add("Ping " + host + ": " + Internet.PingTest(host) + " ms");
            ShowStatus();
        }

        private void btnChoosePath_Click(object sender, EventArgs e)
        {
            string path = FileIO.choosePath("Choose the folder that holds AgGuide");
            // A null path leaves the saved setting and every derived path as it was.
            if (path == null)
            {
                return;
            }

            Settings.Default.agGuidePath = path;
            Settings.Default.Save();
            // Derived paths are rebuilt from the setting just saved, so this must follow the
            // assignment above; for D:\Farm, precisionArchive becomes D:\Farm\Archive\.
            GlobalVariables.updateGlobalVariables();
            FileIO.SetPathVariables(path, GlobalVariables.agguidev45Path);
            lblAgGuidePath.Text = GlobalVariables.precisionFolder;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Both shared values are reset so that an earlier click's values are not read as this
            // run's.
            GlobalVariables.downloadComplete = false;
            GlobalVariables.downloadPercentage = 0;

            UpdateForm progress = new UpdateForm();
            // The handler is attached before Start, so early reports still reach the bar.
            progress.Progress += ShowProgress;
            progress.Start();

            UpdateProgram.UpdateAgGuide(this, Settings.Default.webURL, Settings.Default.agGuidev6WebFilename, chkForceDownload.Checked,
                GlobalVariables.agguidev6Path, GlobalVariables.agguidev6Filename, GlobalVariables.precisionArchive,
                GlobalVariables.precisionPreviousVersions, GlobalVariables.precisionSettingsBackup, GlobalVariables.procNameV6,
                Settings.Default.agGuidev6SettingsFilename);
            ShowStatus();
        }

        // UpdateForm raises Progress on its own thread: the bar is set on the window's thread.
        private void ShowProgress(string message, int percent)
        {
            // BeginInvoke needs a live window handle, so reports that arrive before the window
            // exists or after it is gone are dropped; percent must lie in the bar's range, 0 to
            // 100 by default.
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke((Action)(() => progressBar.Value = percent));
            }
        }

        private void btnOpenAgGuide_Click(object sender, EventArgs e)
        {
            ProgramControl.OpenProgram(GlobalVariables.agguidev6PathProgram);
        }

        private void frm_Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            GlobalVariables.log.AddRange(GlobalVariables.statusLines);
            FileIO.WriteLogFile();
        }

        private void ShowStatus()
        {
            // Clearing first makes the list an exact copy of statusLines rather than repeating the
            // lines already shown.
            lstStatus.Items.Clear();
            lstStatus.Items.AddRange(GlobalVariables.statusLines.ToArray());
        }
    }
}
