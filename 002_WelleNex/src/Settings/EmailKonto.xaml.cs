/*
 * Edits the stored e-mail account in a shared single control. Each time the control becomes
 * visible it reloads the settings and fills the fields. Signatures are edited in a private copy:
 * the combo box selects one, the text box edits it, and SignaturUebernehmen writes the text back
 * at the selected index. Save first takes over the pending signature text, then copies every field
 * and the signature list into Email.EmailSettings and stores it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Common;

namespace WelleNex.Settings
{
    /// <summary>
    /// Die Zugangsdaten und Signaturen des E-Mail-Kontos (account.xml), mit denen das Sendefenster
    /// verschickt.
    /// </summary>
    public partial class EmailKonto : UserControl
    {
        // Die Signaturen, wie sie gerade bearbeitet werden; gespeichert wird erst mit Speichern.
        private List<string> _signaturen = new List<string>();

        static EmailKonto()
        {
            Instance = new EmailKonto();
        }

        private EmailKonto()
        {
            InitializeComponent();
        }

        public static EmailKonto Instance { get; private set; }

        /// <summary>
        /// Zeigt bei jedem Öffnen das gespeicherte Konto.
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only reacts when the control becomes visible; hiding it does not reload the fields.
            if (!IsVisible)
                return;

            // Reloads from storage first, so changes left unsaved the last time are discarded.
            Email.LadeEinstellungen();
            var konto = Email.EmailSettings;
            TextBoxSmtpAddress.Text = konto.SmtpAddress;
            // A port of 0 is shown as an empty box.
            TextBoxPort.Text = konto.Port == 0 ? "" : konto.Port.ToString();
            TextBoxUser.Text = konto.User;
            PasswordBoxPassword.Password = konto.Password;
            TextBoxMailAddress.Text = konto.MailAddress;
            TextBoxName.Text = konto.Name;
            CheckBoxCopyForMe.IsChecked = konto.CopyForMe;
            CheckBoxUseKbEmail.IsChecked = konto.UseKbEmail;
            // A copy, so editing, adding or deleting signatures leaves the account untouched until
            // Save.
            _signaturen = new List<string>(konto.Signaturen);
            ZeigeSignaturen(0);
        }

        /// <summary>
        /// Ein Port, der keine Zahl ist, wird als 0 gespeichert; das Sendefenster verlangt dann
        /// wieder die Zugangsdaten.
        /// </summary>
        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            // Takes the text still in the text box into the selected signature first; otherwise
            // the last edit would be lost.
            SignaturUebernehmen();
            int port;
            var konto = Email.EmailSettings;
            konto.SmtpAddress = TextBoxSmtpAddress.Text.Trim();
            // Example: "587" is saved as 587, while "abc" or an empty box is saved as 0.
            konto.Port = int.TryParse(TextBoxPort.Text.Trim(), out port) ? port : 0;
            konto.User = TextBoxUser.Text.Trim();
            konto.Password = PasswordBoxPassword.Password;
            konto.MailAddress = TextBoxMailAddress.Text.Trim();
            konto.Name = TextBoxName.Text.Trim();
            konto.CopyForMe = CheckBoxCopyForMe.IsChecked == true;
            konto.UseKbEmail = CheckBoxUseKbEmail.IsChecked == true;
            konto.Signaturen = new List<string>(_signaturen);
            Email.SpeichereEinstellungen();
        }

        private void ButtonSignaturNeu_Click(object sender, RoutedEventArgs e)
        {
            SignaturUebernehmen();
            // Adds an empty signature and selects it, so typing goes straight into the new entry.
            _signaturen.Add("");
            ZeigeSignaturen(_signaturen.Count - 1);
            TextBoxSignatur.Focus();
        }

        private void ButtonSignaturLoeschen_Click(object sender, RoutedEventArgs e)
        {
            var index = ComboBoxSignaturen.SelectedIndex;
            if (index < 0)
                return;
            // Then selects the previous entry: deleting index 2 selects 1. Deleting index 0
            // selects the new first entry, or nothing if the list is now empty.
            _signaturen.RemoveAt(index);
            ZeigeSignaturen(index - 1 < 0 ? 0 : index - 1);
        }

        private void ComboBoxSignaturen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var index = ComboBoxSignaturen.SelectedIndex;
            // With no selection the text box is cleared and disabled, so no text can be typed
            // without a signature to hold it.
            TextBoxSignatur.Text = index < 0 ? "" : _signaturen[index];
            TextBoxSignatur.IsEnabled = index >= 0;
        }

        private void TextBoxSignatur_LostFocus(object sender, RoutedEventArgs e)
        {
            // The index is read first because ZeigeSignaturen rebinds the combo box, which clears
            // its selection.
            var index = ComboBoxSignaturen.SelectedIndex;
            SignaturUebernehmen();
            ZeigeSignaturen(index);
        }

        /// <summary>
        /// Übernimmt den Text des Eingabefelds in die gewählte Signatur.
        /// </summary>
        private void SignaturUebernehmen()
        {
            var index = ComboBoxSignaturen.SelectedIndex;
            if (index >= 0)
                _signaturen[index] = TextBoxSignatur.Text;
        }

        private void ZeigeSignaturen(int index)
        {
            // Rebinding through null makes the combo box show the list's current texts, since a
            // plain List gives it no change notification.
            ComboBoxSignaturen.ItemsSource = null;
            ComboBoxSignaturen.ItemsSource = _signaturen;
            // An index past the end, such as 0 on an empty list, becomes -1.
            ComboBoxSignaturen.SelectedIndex = index < _signaturen.Count ? index : -1;
            // The selection may already be -1 after rebinding, so no change event would fire;
            // calling the handler directly still clears and disables the text box.
            if (ComboBoxSignaturen.SelectedIndex < 0)
                ComboBoxSignaturen_SelectionChanged(ComboBoxSignaturen, null);
        }
    }
}
