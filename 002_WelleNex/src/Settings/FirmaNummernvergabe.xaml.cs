/*
 * Shows or hides the numbering sections by the current credential tier each time the control's
 * visibility changes, and filters typed text by digits. The static constructor creates the one
 * shared instance, and the constructor is private.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WelleNex.Settings {
    public partial class FirmaNummernvergabe : UserControl {
        public static FirmaNummernvergabe Instance { get; private set; }
        static FirmaNummernvergabe() => Instance = new FirmaNummernvergabe();

        private FirmaNummernvergabe() => InitializeComponent();

        /// <summary>
        /// The three tier checks run in order and each later match overwrites the earlier one, so
        /// Premium wins whenever it is set. If no tier flag is set, the sections keep their
        /// previous visibility.
        /// </summary>
        private void InitCredential() {
            if (Credentials.CredentialManager.Credential.Smart) {
                BereichAn.Visibility = Visibility.Collapsed;
                BereichAu.Visibility = Visibility.Collapsed;
                BereichLi.Visibility = Visibility.Collapsed;
                BereichGu.Visibility = Visibility.Collapsed;
                BereichBe.Visibility = Visibility.Collapsed;
                BereichSl.Visibility = Visibility.Collapsed;
                BereichSa.Visibility = Visibility.Collapsed;
            }

            if (Credentials.CredentialManager.Credential.Plus) {
                BereichAn.Visibility = Visibility.Visible;
                BereichAu.Visibility = Visibility.Collapsed;
                BereichLi.Visibility = Visibility.Collapsed;
                BereichGu.Visibility = Visibility.Collapsed;
                BereichBe.Visibility = Visibility.Collapsed;
                BereichSl.Visibility = Visibility.Collapsed;
                BereichSa.Visibility = Visibility.Collapsed;
            }

            if (Credentials.CredentialManager.Credential.Premium) {
                BereichAn.Visibility = Visibility.Visible;
                BereichAu.Visibility = Visibility.Visible;
                BereichLi.Visibility = Visibility.Visible;
                BereichGu.Visibility = Visibility.Visible;
                BereichBe.Visibility = Visibility.Visible;
                BereichSl.Visibility = Visibility.Visible;
                BereichSa.Visibility = Visibility.Visible;
            }


            // Runs after the tier checks and overrides them for BereichBe alone, so even Premium
            // hides it when Lager is not active.
            BereichBe.Visibility = Credentials.CredentialManager.Credential.Lager.Aktiv ? Visibility.Visible : Visibility.Collapsed;


        }

        /// <summary>
        /// Marks the input handled, and so discards it, when it holds no digit. An empty string is
        /// discarded too.
        /// </summary>
        private void IntOnly(object sender, TextCompositionEventArgs e) => e.Handled = !ContainsDigit(e.Text);

        private static bool ContainsDigit(string str) {
            var regex = new Regex("[0-9]");
            return regex.IsMatch(str);
        }

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) => InitCredential();
    }
}
