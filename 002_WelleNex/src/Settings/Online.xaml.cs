/*
 * Holds the online settings panel as one shared instance, which the static constructor creates
 * through the private constructor. Each of its four button handlers only shows a message box.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Settings {
    public partial class Online : UserControl {
        public static Online Instance { get; private set; }

        static Online() => Instance = new Online();

        private Online() => InitializeComponent();

        private void ButtonUpDb_Click(object sender, RoutedEventArgs e) => MessageBox.Show("ToDo");
        private void ButtonUpDv_Click(object sender, RoutedEventArgs e) => MessageBox.Show("ToDo");
        private void ButtonDownDb_Click(object sender, RoutedEventArgs e) => MessageBox.Show("ToDo");
        private void ButtonDownDv_Click(object sender, RoutedEventArgs e) => MessageBox.Show("ToDo");
    }
}
