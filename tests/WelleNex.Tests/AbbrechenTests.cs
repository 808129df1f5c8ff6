/*
 * Checks that aborting an AbortableBackgroundWorker while its DoWork handler is blocked ends that
 * handler from outside. After the abort, the finally block has run, the line after the endless
 * sleep never runs, IsBusy turns false and RunWorkerCompleted is never raised. Two events pass the
 * timing between the worker thread and the test thread.
 */
using System.Threading;
using Xunit;

namespace WelleNex.Tests
{
    public class AbbrechenTests
    {
        [Fact]
        public void Abort_beendet_die_laufende_Arbeit_ohne_Abschlussmeldung()
        {
            var worker = new AbortableBackgroundWorker();
            var gestartet = new ManualResetEventSlim();
            var beendet = new ManualResetEventSlim();
            var weitergelaufen = false;
            var abgeschlossen = false;
            worker.DoWork += (s, e) =>
            {
                gestartet.Set();
                try
                {
                    // Only an abort from outside can leave this sleep, so reaching the next line
                    // would mean the abort did not take effect.
                    Thread.Sleep(Timeout.Infinite);
                    weitergelaufen = true;
                }
                finally
                {
                    beendet.Set();
                }
            };
            worker.RunWorkerCompleted += (s, e) => abgeschlossen = true;

            worker.RunWorkerAsync();
            Assert.True(gestartet.Wait(10000));
            // Abort is called only after the handler has signalled its start, so it lands inside
            // the sleeping handler.
            worker.Abort();

            Assert.True(beendet.Wait(10000));
            Assert.True(SpinWait.SpinUntil(() => !worker.IsBusy, 10000));
            Assert.False(weitergelaufen);
            Assert.False(abgeschlossen);
        }
    }
}
