/// <summary>
/// Static state shared across the updater: folder and program paths computed from the application
/// settings, plus flags and lists through which the asynchronous download, the progress worker
/// thread and the update routine communicate. Static initializers set the path fields in textual
/// order, so precisionFolder is ready before the fields built from it; updateGlobalVariables
/// recomputes them with the same formulas after settings change. Paths are joined by plain
/// concatenation, so each settings fragment must carry its own leading separator: an agGuidePath of
/// X with an archivePath of \Y gives a precisionArchive of X\Y\.
/// </summary>
public static class GlobalVariables
{
    
	/// <summary>
	/// The two process names are not recomputed here, so they keep the values read at startup.
	/// </summary>
	public static void updateGlobalVariables()
    {
        precisionFolder = PTDownloader.Properties.Settings.Default.agGuidePath;
        precisionArchive = precisionFolder + PTDownloader.Properties.Settings.Default.archivePath + "\\";
        precisionPreviousVersions = precisionFolder + PTDownloader.Properties.Settings.Default.archivePath + PTDownloader.Properties.Settings.Default.previousVersionsPath + "\\";
        precisionSettingsBackup = precisionFolder + PTDownloader.Properties.Settings.Default.archivePath + PTDownloader.Properties.Settings.Default.settingsBackupPath + "\\";
        agguidev6Path = precisionFolder + PTDownloader.Properties.Settings.Default.agGuidev6Path;
        agguidev45Path = precisionFolder + PTDownloader.Properties.Settings.Default.agGuidev45Path;
        agguidev6Filename = PTDownloader.Properties.Settings.Default.agGuidev6Filename;
        agguidev45Filename = PTDownloader.Properties.Settings.Default.agGuidev45Filename;
        agguidev6PathProgram = agguidev6Path + "\\" + agguidev6Filename;
        agguidev45PathProgram = agguidev45Path + "\\" + agguidev45Filename;
    }

    /// <summary>
    /// Messages shown to the user; UpdateProgram and the download completion handler append to it.
    /// </summary>
    public static System.Collections.Generic.List<string> statusLines = new System.Collections.Generic.List<string>();

    /// <summary>
    /// Lines that FileIO.WriteLogFile writes to the log file after its header.
    /// </summary>
    public static System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();

    //Progress bar forAgGuide update
    public static bool downloadComplete = false;

    /// <summary>
    /// Ranges from 0 to 100; it is written by download progress events and read by the UpdateForm
    /// worker.
    /// </summary>
    public static int downloadPercentage = 0;

    /// <summary>
    /// Set to 1 after a failed download and 0 otherwise; UpdateProgram installs only when it is 0.
    /// </summary>
    public static int updateCancelled = 0;

    public static bool btnDownloadState = false;


    public static bool resetDownload = false;



    //AgGuide constants
    public static string procNameV6 = PTDownloader.Properties.Settings.Default.agGuidev6ProcessName;
    public static string procNameV45 = PTDownloader.Properties.Settings.Default.agGuidev45ProcessName;

    public static string precisionFolder = PTDownloader.Properties.Settings.Default.agGuidePath;
    public static string precisionArchive = precisionFolder + PTDownloader.Properties.Settings.Default.archivePath + "\\";
    public static string precisionPreviousVersions = precisionFolder + PTDownloader.Properties.Settings.Default.archivePath + PTDownloader.Properties.Settings.Default.previousVersionsPath + "\\";
    public static string precisionSettingsBackup = precisionFolder + PTDownloader.Properties.Settings.Default.archivePath + PTDownloader.Properties.Settings.Default.settingsBackupPath + "\\";
    public static string agguidev6Path = precisionFolder + PTDownloader.Properties.Settings.Default.agGuidev6Path;
    public static string agguidev45Path = precisionFolder + PTDownloader.Properties.Settings.Default.agGuidev45Path;
    public static string agguidev6Filename = PTDownloader.Properties.Settings.Default.agGuidev6Filename;
    public static string agguidev45Filename = PTDownloader.Properties.Settings.Default.agGuidev45Filename;

    public static string agguidev6PathProgram = agguidev6Path + "\\" + agguidev6Filename;
    public static string agguidev45PathProgram = agguidev45Path + "\\" + agguidev45Filename;
   
}
