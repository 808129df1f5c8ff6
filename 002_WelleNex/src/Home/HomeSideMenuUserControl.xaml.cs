using System.Windows;
using System.Windows.Controls;
using KingBill.ViewModel;
using WelleNex;
using System.Windows.Automation.Peers;

namespace WelleNex.Home
{
    /// <summary>
    /// Interaction logic for HomeSideMenuUserControl.xaml
    /// </summary>
    public partial class HomeSideMenuUserControl : UserControl
    {
        public HomeSideMenuUserControl()
        {
            // Builds the panel from its markup; without this call it shows nothing.
            InitializeComponent();

        }
    }
}
