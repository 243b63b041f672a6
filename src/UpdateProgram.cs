/*
 * Decides whether to update AgGuide and carries out the update. It reads the web file's modified
 * date and compares it with the local program's write time, downloading when the web file is newer
 * or the update is forced. It then closes the running program, moves the old exe into previous
 * versions, copies the settings file to the settings backup and extracts the zip over the program
 * folder. Progress and outcomes go to GlobalVariables.statusLines.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;


// This class handles updating the agGuide software from the web site. #
public static class UpdateProgram
{
	public static void UpdateAgGuide(Form frm, string webURL, string webFileName, bool forceDownload, string agguidePath, string agguideFileName, string precisionArchive, string precisionPreviousVersions, string precisionSettingsBackup, string agguideProcessName, string settingsFilename)
    {
        // Variables #
        string webLink = webURL + webFileName;
        // null means the request failed; that case falls through to the final No web file line.
        var webFileReturn = FileIO.WebFileDetails(webLink);

        // If a file is downloaded move the old files to the previousversion #
        // directory and then extract the newfile to the directory #
        if (webFileReturn != null)
        {
            var webFileDate = webFileReturn.LastModified;
            GlobalVariables.statusLines.Add("V6 Web file: " + webFileDate.ToString("dd/MM/yy HH:mm"));

            var localFileDate = FileIO.LocalFileDate(agguidePath + "\\" + agguideFileName);
            // For a missing file, FileInfo reports the file-time origin, which equals
            // DateTime.FromFileTime(0).
            if (localFileDate == DateTime.FromFileTime(0))
            {
                //This means the file does not exist
                GlobalVariables.statusLines.Add("No local AgGuide file.");
            }
            else
            {
                GlobalVariables.statusLines.Add("AgGuide Local file: " + localFileDate.ToString("dd/MM/yy HH:mm"));
            } 

            //Is the web file new? Or has the install option been forced?
			if ((webFileDate - localFileDate).TotalMinutes > 120 || forceDownload)
            {
                FileIO.WebFileDownload(frm, webLink, webFileName, webFileDate, precisionArchive);
                // Polls once a second through ProgramControl.Wait, which pumps messages so the
                // form and download events keep running.
                while (GlobalVariables.downloadComplete == false)
                {
                    // Wait for download to complete
                    ProgramControl.Wait(1000);
                }
                // CloseProgram is evaluated last, so the user is asked to close AgGuide only after
                // a successful download.
                if (GlobalVariables.downloadComplete == true && GlobalVariables.updateCancelled == 0 && ProgramControl.CloseProgram(agguideProcessName))
                {

                       // Moves the current exe aside under a name carrying its own write time, so
                       // extraction can write the new one; the settings file below is copied and
                       // left in place.
                       FileIO.BackupProgram(
                            agguidePath + "\\" + agguideFileName,
                            precisionPreviousVersions + "\\" + (Path.GetFileNameWithoutExtension(agguideFileName) + "_" + localFileDate.ToString("yyyyMMddHHmm")) + ".exe",
                            true);

                        FileIO.BackupProgram(
                            agguidePath + "\\" + settingsFilename,
                            precisionSettingsBackup + "\\" + (Path.GetFileNameWithoutExtension(settingsFilename) + "_" + DateTime.Now.ToString("yyyyMMddHHmm")) + Path.GetExtension(settingsFilename),
                            false);


                        // Rebuilds the same archive name that FileIO.WebFileDownload saved to.
                        FileIO.ExtractZip(
                             precisionArchive + "\\" + Path.GetFileNameWithoutExtension(webFileName) + "_" + webFileDate.ToString("yyyyMMddHHmm") + ".zip",
                            agguidePath);

                        GlobalVariables.statusLines.Add(agguideProcessName + " updated");
                }
            }
            else
            {
                GlobalVariables.statusLines.Add("No new AgGuide v6 updates");
            }

            GlobalVariables.statusLines.Add("Close AgGuide Updater & open AgGuide");
            return;
        }
        GlobalVariables.statusLines.Add("No AgGuide v6 web file");
    }
}
