/*
 * Closes running instances of a program after the user confirms, starts programs, and waits
 * without freezing the UI by pumping messages while a helper thread sleeps.
 */
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
  

public class ProgramControl
{

    private static Process[] processes;

    public static bool CloseProgram(string program)
    {

        // Expects the process name without the .exe extension; when nothing matches there is
        // nothing to close and the method returns true.
        processes = Process.GetProcessesByName(program);

		if (processes.Length > 0)
		{
			DialogResult result = MessageBox.Show("To update AgGuide needs to be closed. Make sure AgGuide is not engaged & press the Ok button to close AgGuide & update it. If you don't want to continue with update press the Cancel button.", "AgGuide Update", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
			if (result == DialogResult.OK)
			{
					foreach (Process process in processes)
                {
                       process.CloseMainWindow();
                       // CloseMainWindow only asks the window to close and WaitForExit has no
                       // timeout, so this blocks until each instance actually exits.
                       process.WaitForExit();
                }
			}
			else
			{
                MessageBox.Show("Update Cancelled");
                return false;
            }
		}
        return true;
    }

    public static void OpenProgram(string program)
    {
        Process.Start(program);
    }

    public static void Wait(int time)
    {
        Thread thread = new Thread(() => {
            Thread.Sleep(time);

       });

        thread.Start();

        // Wait for thread to finish;
        while (thread.IsAlive)
        {
            // This busy loop keeps the form responsive and lets download events run while the
            // caller waits.
            Application.DoEvents();
        }
       
    }

}
