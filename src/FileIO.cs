/*
 * Helpers for the update workflow's file and folder work. They read a web file's headers, download
 * it into the archive folder under a timestamped name, read a local file's write time, copy or
 * move files aside, unzip, append a log, and pick or create folders through dialogs. The download
 * runs asynchronously and reports only through GlobalVariables fields (downloadPercentage,
 * updateCancelled, downloadComplete, statusLines), which callers poll. The zip name built here
 * must match the one UpdateProgram rebuilds for extraction: the web file name without its
 * extension, an underscore, then the web date as yyyyMMddHHmm.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows.Forms;

public class FileIO
{
    /// <summary>
    /// Starts the download and returns at once; completion is signalled only by
    /// GlobalVariables.downloadComplete becoming true. The zip is saved in precisionArchive with
    /// the web date appended, so setup.zip becomes setup_&lt;yyyyMMddHHmm&gt;.zip.
    /// </summary>
    public static void WebFileDownload(System.Windows.Forms.Form frm, string webLink, string zipName, DateTime webFileDate, string precisionArchive)
    {
        WebClient webClient = new WebClient();

            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressChangedEventHandler);
 
            void DownloadProgressChangedEventHandler(object sender, DownloadProgressChangedEventArgs e)
            {
                // Runs on each progress event; the UpdateForm worker reads this value every 200
                // ms.
                GlobalVariables.downloadPercentage = e.ProgressPercentage;
            }


            webClient.DownloadFileCompleted += (s, e) => {
                // A value of 1 marks a failed download, so UpdateProgram skips closing, backing up
                // and extracting; 0 means success.
                GlobalVariables.updateCancelled = e.Error == null ? 0 : 1;
                if (e.Error != null) GlobalVariables.statusLines.Add("Download failed: " + e.Error.Message);
                // downloadComplete is set after the error line is added, so pollers already see it
                // in statusLines. The client is disposed here because the method returned long
                // before the download ended.
                GlobalVariables.downloadComplete = true; webClient.Dispose(); };
            webClient.DownloadFileTaskAsync(new Uri(webLink), precisionArchive + "\\" + Path.GetFileNameWithoutExtension(zipName) + "_" + webFileDate.ToString("yyyyMMddHHmm") + ".zip");

    }
  
        /// <summary>
        /// Requests the web file to learn whether it exists and when it was modified. GetResponse
        /// throws WebException both for network failures and for error status codes such as 404,
        /// and both become null, which UpdateProgram treats as no web file.
        /// </summary>
        public static HttpWebResponse WebFileDetails(string webLink)
        {
            var request = (HttpWebRequest)HttpWebRequest.Create(webLink);
            HttpWebResponse response = null;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException)
            {
                return null;
            }
            finally
            {
                // Only the body is closed: the caller reads the headers of the response.
                if (response != null) response.GetResponseStream().Close();
            }

            return response;
        }



       // This method is used to return the last write date of the local file #
        public static DateTime LocalFileDate(string filePath)
        {
            // For a file that does not exist, FileInfo.LastWriteTime returns the file-time origin,
            // equal to DateTime.FromFileTime(0); UpdateProgram compares against that to detect a
            // missing program.
            var fileInfo = new FileInfo(filePath);
            return fileInfo.LastWriteTime;
        }

        // This method checks if a folder exists
        public static bool CheckFolderExists(string path)
        {
            bool success = false;

            try
            {
                // Directory.Exists returns false rather than throwing for null, invalid or
                // inaccessible paths, so the result is true only for an existing folder.
                if (Directory.Exists(path))
                {
                    success = true;
                }
            }
            catch (Exception)
            {
                success = false;
            }
            return success;

        }

        // This method takes a copy of the old filename & also if the source will be deleted once complete #
        public static void BackupProgram(string source, string destination, bool deleteSource)
        {
        // The source is a string with the full path and filename to the source file.
        // The destination is a string with the full path and filename to the destination file.
        // deletesource true = the original source file will be deleted after the copy is complete
            try
            {
                // Overwrites an existing destination. Any exception jumps to the catch before
                // File.Delete, so the source is removed only after a successful copy, and a
                // failure ends the method without telling the caller.
                File.Copy(source, destination, true);

                if (deleteSource)
                {
                    File.Delete(source);
                }
                else
                {
                    return;
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        // This method unzips a file to a folder. #
        public static void ExtractZip(string zipFilename, string targetPath)
        // zipFileName = string containing an absoloute path to the file to be unzipped.
        // targetPath = string containing an absoloute path to a the location the containts will be unpacked too.
        {
            // Converts the target path to a full path if it is not already.
            targetPath = Path.GetFullPath(targetPath);

            // Extracts the zip to the target folder
            ZipFile.ExtractToDirectory(zipFilename, targetPath);
            
        }

        // Writes to a log file in the folder the programm is run from #
        public static void WriteLogFile()
        {
            // The name is relative, so the log lands in the process's current working directory;
            // append mode creates the file if it is missing and otherwise adds to it.
            using (StreamWriter outputFile = new StreamWriter("PTDownloaderLog.txt", true))
            {
                outputFile.WriteLine(DateTime.Now.ToString("dd/MM/yy HH:mm") + ": PTDownloader ran");
                // Each run writes a timestamp header, the lines gathered in GlobalVariables.log,
                // then a separator, so separate runs stay distinguishable in the file.
                foreach (string line in GlobalVariables.log)
                {
                    outputFile.WriteLine(line);
                }
                outputFile.WriteLine("-------------------------------------------------------------------------------------");
            }
        }

        /// <summary>
        /// Shows a folder picker rooted at My Computer and returns the chosen path, or null when
        /// the dialog closes any way other than OK, so callers must handle null.
        /// </summary>
        public static string choosePath(string descriptionText)

        {
            

            FolderBrowserDialog folderDlg = new FolderBrowserDialog();


            folderDlg.Description = descriptionText;
            folderDlg.RootFolder = Environment.SpecialFolder.MyComputer;

            if (folderDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return folderDlg.SelectedPath;

            }

            return null;
        }

        

        public static void BrowseToFolder()
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            

            
            if (folderDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
               string path =  folderDlg.SelectedPath;
            }
        }





        /// <summary>
        /// path1 must exist and must not be a drive root (Directory.GetParent returns null for a
        /// root). Only then does it offer to create the archive and previous-versions folders,
        /// whose paths come from GlobalVariables rather than path1, so they reflect whatever
        /// updateGlobalVariables last computed. path2 is checked independently and is created only
        /// on a Yes answer.
        /// </summary>
        public static void SetPathVariables(string path1, string path2)
        {
            if (Directory.GetParent(path1) != null && Directory.Exists(path1))
            {
                if (!Directory.Exists(GlobalVariables.precisionFolder + "\\archive"))
                {

                    DialogResult result = MessageBox.Show("Archive folder did not exist. Do you want to create it?", "Create Folder", MessageBoxButtons.YesNo);
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        Directory.CreateDirectory(GlobalVariables.precisionFolder + "\\Archive");
                        MessageBox.Show(GlobalVariables.precisionFolder + "\\Archive folder has been created");
                    }
                    else
                    {
                        MessageBox.Show(GlobalVariables.precisionFolder + "\\Archive folder not created");
                    }
                }

                if (!Directory.Exists(GlobalVariables.precisionArchive + "\\previousversions"))
                {

                    DialogResult result = MessageBox.Show("PreviousVersions folder did not exist. Do you want to create it?", "Create Folder", MessageBoxButtons.YesNo);
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        Directory.CreateDirectory(GlobalVariables.precisionArchive + "\\PreviousVersions");
                        MessageBox.Show(GlobalVariables.precisionArchive + "\\PreviousVersions folder created");
                    }
                    else
                    {
                        MessageBox.Show(GlobalVariables.precisionArchive + "\\PreviousVersions folder not created");
                    }

                }
            }
            else
            {
                MessageBox.Show("AgGuide v6 folder cannot be a root folder");
            }

            if (!Directory.Exists(path2))
            {

                DialogResult result = MessageBox.Show("AgGuidev4_5 folder did not exist. Do you want to create it?", "Create Folder", MessageBoxButtons.YesNo);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    Directory.CreateDirectory(path2);
                    MessageBox.Show("AgGuide v4.5 folder created");
                }
            else
                {
                    MessageBox.Show("AgGuide v4.5 folder does not exist");
                }
            }
        }


    }
