/*
 * Binds this control to a new WiederholungViewModel wrapping the wizard view model, set before
 * InitializeComponent loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using WelleNex._Resources.Languages;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Interaction logic for UcWiederholung.xaml
    /// </summary>
    public partial class UcWiederholung
    {
        public UcWiederholung(BodyWizardViewModel vm)
        {
            DataContext = new WiederholungViewModel(vm);
            InitializeComponent();
        }
    }
}
