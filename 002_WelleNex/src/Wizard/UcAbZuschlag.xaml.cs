/*
 * Binds this control to a new AbZuschlagViewModel wrapping the wizard view model, set before its
 * XAML loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Interaction logic for UcAbZuschlag.xaml
    /// </summary>
    public partial class UcAbZuschlag
    {

        public UcAbZuschlag(BodyWizardViewModel vm)
        {
            DataContext = new AbZuschlagViewModel(vm);
            InitializeComponent();
        }
    }
}
