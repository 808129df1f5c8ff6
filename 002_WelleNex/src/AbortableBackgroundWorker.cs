using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace WelleNex
{
    /// <summary>
    /// BackgroundWorker, dessen laufende Arbeit mit Abort hart abgebrochen werden kann. Die Arbeit
    /// läuft dafür in einem eigenen Thread; eine abgebrochene Arbeit meldet kein
    /// RunWorkerCompleted mehr.
    /// </summary>
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread _arbeitsThread;

        private bool _abgebrochen;

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            Exception fehler = null;
            _abgebrochen = false;
            _arbeitsThread = new Thread(() =>
            {
                try
                {
                    base.OnDoWork(e);
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch (Exception ex)
                {
                    fehler = ex;
                }
            }) { IsBackground = true };
            _arbeitsThread.Start();
            _arbeitsThread.Join();
            _arbeitsThread = null;
            if (fehler != null)
                ExceptionDispatchInfo.Capture(fehler).Throw();
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            if (!_abgebrochen)
                base.OnRunWorkerCompleted(e);
        }

        /// <summary>
        /// Bricht die laufende Arbeit ab; ohne laufende Arbeit geschieht nichts.
        /// </summary>
        public void Abort()
        {
            var thread = _arbeitsThread;
            if (thread == null)
                return;
            _abgebrochen = true;
            thread.Abort();
        }
    }
}
