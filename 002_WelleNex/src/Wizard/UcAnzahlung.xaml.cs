/*
 * Binds this control to a new AnzahlungViewModel built from the wizard view model before
 * InitializeComponent runs.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Interaction logic for UcAnzahlung.xaml
    /// </summary>
    public partial class UcAnzahlung
    {
        public UcAnzahlung(BodyWizardViewModel wizardViewModel)
        {
            DataContext = new AnzahlungViewModel(wizardViewModel);
            InitializeComponent();
        }

    }
}
