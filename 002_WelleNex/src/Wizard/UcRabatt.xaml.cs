/*
 * Binds this control to a new RabattViewModel wrapping the wizard view model, set before its XAML
 * loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Interaction logic for UcRabatt.xaml
    /// </summary>
    public partial class UcRabatt
    {

        public UcRabatt(BodyWizardViewModel vm)
        {
            DataContext = new RabattViewModel(vm);
            InitializeComponent();
        }
    }
}
