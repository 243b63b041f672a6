/*
 * Reports download progress by polling GlobalVariables from a background thread every 200 ms and
 * raising Progress, ending with 100 once downloadComplete is true.
 */
using System;
using System.Threading;

namespace PTDownloader
{
    public class UpdateForm
    {
        public delegate void ProgressDelegate(string message, int percent);
        public event ProgressDelegate Progress;
        private Thread thread;
        public void Start()
        {
			if (thread == null)
			{
				// The thread is created only once, so repeated Start calls are ignored; as a
				// background thread it does not keep the process alive.
				thread = new Thread(Worker);
				thread.IsBackground = true;
				thread.Start();
			}
		}

        private void Worker()
        {
            while (GlobalVariables.downloadComplete == false)
            {
                RaiseProgress("", GlobalVariables.downloadPercentage);
                Thread.Sleep(200);
            }
            RaiseProgress("", 100);
        }
 

        private void RaiseProgress(string message, int percent)
        {
            // Handlers run on the worker thread, so any handler that touches controls must marshal
            // to the UI thread.
            if (this.Progress != null)
                this.Progress(message, percent);
        }
    }
}
