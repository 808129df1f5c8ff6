/*
 * WPF window that loads its XAML layout when constructed and answers the back-button click with a
 * fixed message box.
 */
using System.Windows;

namespace WelleNex.Apps.Ausgaben
{
    /// <summary>
    /// Interaktionslogik für WiBuchung.xaml
    /// </summary>
    public partial class WiBuchung : Window
    {
        public WiBuchung()
        {
            // Builds the XAML-declared controls and hooks up their event handlers.
            InitializeComponent();
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("ToDo");
        }
    }
}
