using System.Windows.Controls;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Die Seite des Dokument-Assistenten im Hauptfenster: TopView, der aktuelle Schritt und die
    /// Vorschau (WizardView).
    /// </summary>
    public partial class WizardPage
    {
        private WizardPage(BodyWizardViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
            ContentTop.Content = new TopView(vm);

            // Die Vorschau gibt es nur einmal; die Seite des vorigen Dokuments gibt sie ab.
            var bisher = vm.WizardView.Parent as ContentControl;
            if (bisher != null)
                bisher.Content = null;
            ContentVorschau.Content = vm.WizardView;
        }

        /// <summary>
        /// Die Seite, die SwitchContentType.DocumentWizard zeigt.
        /// </summary>
        public static WizardPage Aktuell { get; private set; }

        /// <summary>
        /// Zeigt den Assistenten mit dem View-Model im Hauptfenster.
        /// </summary>
        public static void Zeige(BodyWizardViewModel vm)
        {
            Aktuell = new WizardPage(vm);
            Start.Instance.SwitchContent(SwitchContentType.DocumentWizard);
        }
    }
}
