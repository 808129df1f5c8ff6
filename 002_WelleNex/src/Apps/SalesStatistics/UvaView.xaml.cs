/*
 * Exposes one shared WPF user control, which the static constructor builds before Instance is
 * first read.
 */
using System.Windows.Controls;

namespace WelleNex.Apps.SalesStatistics
{
    /// <summary>
    /// Interaction logic for UvaView.xaml
    /// </summary>
    public partial class UvaView : UserControl
    {
        static UvaView()
        {
            UvaView.Instance = new UvaView();
        }

        /// <summary>
        /// Private, so only code inside this class can create instances.
        /// </summary>
        UvaView()
        {
            InitializeComponent();
        }

        public static UvaView Instance { get; private set; }
    }
}
