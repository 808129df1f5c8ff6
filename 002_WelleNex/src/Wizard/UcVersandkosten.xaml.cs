/*
 * Binds this control to a new VersandkostenViewModel built from the wizard view model before
 * InitializeComponent runs.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Interaction logic for UcVersandkosten.xaml
    /// </summary>
    public partial class UcVersandkosten
    {

        public UcVersandkosten(BodyWizardViewModel vm)
        {
            DataContext = new VersandkostenViewModel(vm);
            InitializeComponent();
        }

    }
}
