using System;
using System.Windows.Threading;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Wartet, bis die Positionen des Dokuments im Hintergrund fertig gespeichert sind, und
    /// schließt sich dann.
    /// </summary>
    public partial class WaitForPosition
    {
        private readonly Dokument _dokument;
        private readonly DispatcherTimer _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(250) };

        public WaitForPosition(Dokument dokument)
        {
            _dokument = dokument;
            InitializeComponent();
            _timer.Tick += Pruefe;
            _timer.Start();
        }

        private void Pruefe(object sender, EventArgs e)
        {
            if (_dokument.IsSaving)
                return;

            _timer.Stop();
            Close();
        }
    }
}
