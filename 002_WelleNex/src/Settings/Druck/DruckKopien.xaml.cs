/*
 * Exposes the available printer names, with an empty first entry, through a shared instance that
 * the static constructor builds.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using WelleNex.Einstellungen;

namespace WelleNex.Settings.Druck {
    public partial class DruckKopien : UserControl {
        public DruckKopien() {
            _druckerliste = Einstellungen.Settings.Instance.GetAvailablePrinters();
            _druckerliste.Insert(0, "");

            // The list is filled first so that XAML bindings created here already find its
            // entries.
            InitializeComponent();
        }

        public static DruckKopien Instance { get; private set; }

        static DruckKopien() => Instance = new DruckKopien();

        private readonly List<string> _druckerliste;
        public IEnumerable<string> Druckerliste { get => _druckerliste; }
    }
}
