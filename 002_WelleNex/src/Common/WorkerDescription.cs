using System.ComponentModel;

namespace WelleNex.Common
{
    /// <summary>
    /// Eine Arbeit für einen BackgroundWorker mit ihrer Beschreibung für die Anzeige.
    /// </summary>
    public class WorkerDescription
    {
        public WorkerDescription(DoWorkEventHandler work, string description)
        {
            Work = work;
            Description = description;
        }

        public DoWorkEventHandler Work { get; private set; }

        public string Description { get; private set; }
    }
}
