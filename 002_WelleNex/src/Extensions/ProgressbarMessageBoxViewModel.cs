/*
 * Runs a queue of work items one after another, each on its own BackgroundWorker, and publishes
 * the running item's description and percentage through PropertyChanged. Start launches the first
 * item, and each worker's completion handler launches the next, so only one runs at a time. Once
 * the queue is empty, RequestClose is raised. A failing item also raises RequestClose and then
 * rethrows its error with the original stack trace, and the items still queued never start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using WelleNex.Common;

namespace WelleNex.Extensions
{
    /// <summary>
    /// Führt die Arbeiten nacheinander in BackgroundWorkern aus, zeigt die laufende mit ihrem
    /// Fortschritt und meldet RequestClose, wenn alle fertig sind.
    /// </summary>
    public class ProgressbarMessageBoxViewModel : INotifyPropertyChanged
    {
        private readonly Queue<WorkerDescription> _arbeiten;

        private string _description;

        private int _fortschritt;

        public ProgressbarMessageBoxViewModel(IEnumerable<WorkerDescription> workDescriptions)
        {
            _arbeiten = new Queue<WorkerDescription>(workDescriptions.ToList());
        }

        public event EventHandler RequestClose;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Description
        {
            get { return _description; }
            private set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        public int Fortschritt
        {
            get { return _fortschritt; }
            private set
            {
                _fortschritt = value;
                OnPropertyChanged("Fortschritt");
            }
        }

        public void Start()
        {
            StarteNaechste();
        }

        private void StarteNaechste()
        {
            // With an empty list, Start raises RequestClose at once.
            if (_arbeiten.Count == 0)
            {
                OnRequestClose();
                return;
            }

            var arbeit = _arbeiten.Dequeue();
            Description = arbeit.Description;
            // Resetting to 0 keeps the bar from showing the previous item's last percentage.
            Fortschritt = 0;

            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            worker.DoWork += arbeit.Work;
            // BackgroundWorker raises ProgressChanged and RunWorkerCompleted on the
            // synchronization context captured by RunWorkerAsync, so when Start runs on the UI
            // thread, these setters and the next StarteNaechste run there too.
            worker.ProgressChanged += (sender, args) => Fortschritt = args.ProgressPercentage;
            worker.RunWorkerCompleted += (sender, args) =>
                {
                    if (args.Error != null)
                    {
                        // Das Fenster schließt, und der Fehler geht an den Aufrufer des Fensters.
                        OnRequestClose();
                        // Throwing here skips StarteNaechste below, which ends the chain.
                        ExceptionDispatchInfo.Capture(args.Error).Throw();
                    }

                    StarteNaechste();
                };
            worker.RunWorkerAsync();
        }

        private void OnRequestClose()
        {
            var handler = RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
