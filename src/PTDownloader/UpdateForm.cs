using System;
using System.Threading;

namespace PTDownloader
{
    public class UpdateForm
    {
        public delegate void ProgressDelegate(string message, int percent);
        public event ProgressDelegate Progress;
        private Thread T;
        public void Start()
        {
			if (T == null)
			{
				T = new Thread(Worker);
				T.IsBackground = true;
				T.Start();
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
            if (this.Progress != null)
                this.Progress(message, percent);
        }
    }
}
