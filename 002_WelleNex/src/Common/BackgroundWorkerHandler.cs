using System.Threading;

namespace WelleNex.Common
{
    /// <summary>
    /// Zählt die BackgroundWorker, die gerade in die Datenbank schreiben, damit sie nacheinander
    /// laufen.
    /// </summary>
    public static class BackgroundWorkerHandler
    {
        private static int _aktive;

        public static bool IsAnyWorkerActive
        {
            get { return _aktive > 0; }
        }

        public static void Activate()
        {
            Interlocked.Increment(ref _aktive);
        }

        public static void End()
        {
            Interlocked.Decrement(ref _aktive);
        }
    }
}
