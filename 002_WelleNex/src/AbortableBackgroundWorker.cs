using System.ComponentModel;
using System.Threading;

namespace WelleNex
{
    /// <summary>
    /// BackgroundWorker, dessen laufende Arbeit mit Abort hart abgebrochen werden kann. Eine
    /// abgebrochene Arbeit meldet kein RunWorkerCompleted mehr.
    /// </summary>
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread _arbeitsThread;

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            _arbeitsThread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
            }
            finally
            {
                _arbeitsThread = null;
            }
        }

        /// <summary>
        /// Bricht die laufende Arbeit ab; ohne laufende Arbeit geschieht nichts.
        /// </summary>
        public void Abort()
        {
            var thread = _arbeitsThread;
            if (thread != null)
            {
                thread.Abort();
            }
        }
    }
}
