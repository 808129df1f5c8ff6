/*
 * Runs a single shared WPF dialog for writing and sending an email with file attachments. A caller
 * fills the form through one of the GetData overloads: recipient, subject, a body that starts with
 * the signature after its date placeholders are resolved, and the attachment list. The send button
 * runs CheckBeforeSend, builds a MailMessage from the fields and hands it, with the attachments,
 * to the Email object. Attachments are kept in anhangList and shown as one "; "-joined text in
 * TextBoxMailAnhaenge. Every change to the list rewrites that text and resizes the box, so list
 * and text stay in step. A double-click selects one name in the text, and Delete or Backspace
 * removes that attachment.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelleNex._Resources.Languages;
using WelleNex.Extensions;
using WelleNex.Settings;

namespace WelleNex.Common
{
    /// <summary>
    ///     Interaction logic for SendMailView.xaml
    /// </summary>
    public partial class SendMailView
    {
        // Email erzeugen und account.xml Settings laden
        private readonly Email _email = new Email();
        private string _attachment;
        private string _datenow = DateTime.Now.ToFileTime().ToString();
     
        /// <summary>
        /// Builds the only instance once, when the type is first used. Because the constructor
        /// creates WPF controls, that first use must happen on the UI thread.
        /// </summary>
        static SendMailView()
        {
            Instance = new SendMailView();
        }

        /// <summary>
        /// Private, so Instance is the only window, and each GetData call must reset whatever an
        /// earlier use left behind.
        /// </summary>
        private SendMailView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Holds the attachments for the mail. No two entries share a path, though names may
        /// repeat. The names are shown in TextBoxMailAnhaenge in this order.
        /// </summary>
        private readonly List<Email.Anhang> anhangList = new List<Email.Anhang>();

        /// <summary>
        /// Set when the message box loses focus. It is read nowhere in this class.
        /// </summary>
        public int CaretPosition { get; set; }
        public static SendMailView Instance { get; private set; }

        public string MeineEmailAdresse
        {
            get { return Email.EmailSettings.MailAddress; }
        }

        /// <summary>
        /// Resets the form for one attachment. The body starts with two blank lines and then the
        /// resolved signature, so typing begins above the signature. The copy-to-me box is taken
        /// from the account setting.
        /// </summary>
        public void GetData(string customeremail, string subject, string exportBase, string betreffExport)
        {
            _email.HoleAlleSignaturen();
            SignaturComboBox.SelectedIndex = 0;
            TextBoxMailTo.Text = customeremail;
            TextBoxMailSubject.Text = subject;
            TextBoxMailMessage.Text = Environment.NewLine + Environment.NewLine +
                                      SiebKriterienString(VmEmail.Signatur);
            anhangList.Clear();
            AnhangInListeEinfuegen(betreffExport, exportBase);
            EmailAnMichCheckBox.IsChecked = Email.EmailSettings.CopyForMe;
        }

        /// <summary>
        /// Each key is an attachment name and each value its path. Entries whose path is already
        /// listed are skipped.
        /// </summary>
        public void GetData(string customeremail, string subject, Dictionary<string, string> exportUndBase)
        {
            _email.HoleAlleSignaturen();
            SignaturComboBox.SelectedIndex = 0;
            TextBoxMailTo.Text = customeremail;
            TextBoxMailSubject.Text = subject;
            TextBoxMailMessage.Text = Environment.NewLine + Environment.NewLine + SiebKriterienString(VmEmail.Signatur);
            anhangList.Clear();
            foreach (var item in exportUndBase)
                AnhangInListeEinfuegen(item.Key, item.Value);

            EmailAnMichCheckBox.IsChecked = Email.EmailSettings.CopyForMe;
        }

        /// <summary>
        /// This overload leaves EmailAnMichCheckBox as it was. The attachment is named after the
        /// subject plus ".pdf".
        /// </summary>
        public void GetData(string exportBase, string betreffExport)
        {
            _email.HoleAlleSignaturen();
            SignaturComboBox.SelectedIndex = 0;
            // No recipient is known here, so the one of an earlier use must not stay.
            TextBoxMailTo.Text = "";
            TextBoxMailSubject.Text = betreffExport;
            TextBoxMailMessage.Text = Environment.NewLine + Environment.NewLine +
                                      SiebKriterienString(VmEmail.Signatur);
            anhangList.Clear();
            AnhangInListeEinfuegen(betreffExport + ".pdf", exportBase);
        }

        /// <summary>
        /// Returns the text unchanged when textErsetzen is false or alterText does not occur.
        /// Otherwise every occurrence is replaced.
        /// </summary>
        private string EmailSignaturSieb(string signatur, bool textErsetzen, string alterText = "", string neuerText = "")
        {
            if (textErsetzen && signatur.Contains(alterText))
                signatur = signatur.Replace(alterText, neuerText);
            return signatur;
        }

        /// <summary>
        ///     ist für das Siebn der Signatur Kriterien ###DATUM### usw
        /// </summary>
        /// <param name="signatur"> Signatur</param>
        private string SiebKriterienString(string signatur)
        {
            // Collects each distinct placeholder in the signature and then replaces it with a
            // date. For example, "bis ###DATUM+3###" becomes "bis" followed by today plus three
            // days, in the current culture's short date form.
            var kriterienListe = new List<string>();
            // zuerst einfaches datum ersetzen
            var signaturWoerter = signatur.Split(new[] {'.', '?', '!', ' ', ';', ':', ',', '_', '/'},
                StringSplitOptions.RemoveEmptyEntries);
            IEnumerable<string> datumWortListe = from word in signaturWoerter where word.Contains("###DATUM###") select word;
            IEnumerable<string> datumPlusWortListe = from word in signaturWoerter where word.Contains("###DATUM+") select word;
            IEnumerable<string> datumMinusWortListe = from word in signaturWoerter where word.Contains("###DATUM-") select word;
            if (datumWortListe.Any())
            {
                kriterienListe.Add("###DATUM###");
            }
            foreach (string datumPlus in datumPlusWortListe)
            {
                // The text after the 9-character prefix is kept up to the next "###". For the word
                // "###DATUM+14###x", strTage becomes "14###x", then "14", giving "###DATUM+14###".
                string strTage = datumPlus.Remove(0, datumPlus.IndexOf("###DATUM+", StringComparison.Ordinal) + 9);
                // A word without a closing "###" after the count is no placeholder and stays as it is.
                if (strTage.IndexOf("###", StringComparison.Ordinal) < 0) continue;
                strTage = strTage.Remove(strTage.IndexOf("###", StringComparison.Ordinal));
                string formatDatumPlus = "###DATUM+" + strTage + "###";
                if (!kriterienListe.Contains(formatDatumPlus))
                {
                    kriterienListe.Add(formatDatumPlus);
                }
            }
            foreach (string datumMinus in datumMinusWortListe)
            {
                string strTage = datumMinus.Remove(0, datumMinus.IndexOf("###DATUM-", StringComparison.Ordinal) + 9);
                if (strTage.IndexOf("###", StringComparison.Ordinal) < 0) continue;
                strTage = strTage.Remove(strTage.IndexOf("###", StringComparison.Ordinal));
                string formatDatumMinus = "###DATUM-" + strTage + "###";
                if (!kriterienListe.Contains(formatDatumMinus))
                {
                    kriterienListe.Add(formatDatumMinus);
                }
            }
            // A placeholder that occurs several times is listed once, and its Replace call covers
            // every occurrence.
            foreach (string kriterium in kriterienListe)
            {
                // Each placeholder starts again from the current time, so an offset never adds
                // onto an earlier one.
                DateTime datumLiefertag = DateTime.Now;
                if (kriterium.Equals("###DATUM###"))
                {
                    signatur = EmailSignaturSieb(signatur, true, kriterium, datumLiefertag.ToShortDateString());
                }
                else
                {
                    try
                    {
                        // Dropping the 9-character prefix and the trailing "###" leaves the day
                        // count, e.g. "###DATUM-2###" gives 2. A count that is not a number makes
                        // Convert throw. The catch then puts today's date in, because
                        // datumLiefertag has not been moved yet.
                        int anzTage = Convert.ToInt32(kriterium.Remove(0, 9).Replace("###", string.Empty));
                        if (kriterium.Contains("+"))
                        {
                            datumLiefertag = datumLiefertag.AddDays(anzTage);
                        }
                        else if (kriterium.Contains("-"))
                        {
                            datumLiefertag = datumLiefertag.AddDays(-anzTage);
                        }
                        signatur = EmailSignaturSieb(signatur, true, kriterium, datumLiefertag.ToShortDateString());
                    }
                    catch (Exception)
                    {
                        signatur = EmailSignaturSieb(signatur, true, kriterium, datumLiefertag.ToShortDateString());
                    }
                }
            }
            return signatur;
        }

        /// <summary>
        /// Does nothing when a check fails; CheckBeforeSend has then already told the user why. On
        /// success the dialog closes with true; on a failure it stays open with false.
        /// </summary>
        public void SendEmail()
        {
            if (CheckBeforeSend())
            {
                var mailMessage = new MailMessage();
                try
                {
                    // The sender and its display name come from the account settings, and the name
                    // is encoded as UTF-8.
                    var mailAddressFrom = new MailAddress(Email.EmailSettings.MailAddress,
                        Email.EmailSettings.Name, Encoding.UTF8);
                    mailMessage.From = mailAddressFrom;

                    // In normal mode To, CC and BCC are filled from the text boxes. In only-to-me
                    // mode the mail goes just to the user's own address.
                    if (EmailNurAnMichCheckBox.IsChecked == false)
                    {
                        // With more than one address separated by ';', each part is added on its
                        // own; an empty part, e.g. after a trailing ';', is skipped.
                        if (TextBoxMailTo.Text.Split(';').ToList().Count > 1)
                        {
                            foreach (var adresse in TextBoxMailTo.Text.Split(';').ToList())
                                if (!string.IsNullOrWhiteSpace(adresse)) mailMessage.To.Add(adresse);
                        }
                        else
                            mailMessage.To.Add(TextBoxMailTo.Text);
                        // CC and BCC are optional, so an empty box adds nobody.
                        if (TextBoxMailCC.Text != "")
                        {
                            if (TextBoxMailCC.Text.Split(';').ToList().Count > 1)
                            {
                                foreach (var adresse in TextBoxMailCC.Text.Split(';').ToList())
                                    if (!string.IsNullOrWhiteSpace(adresse)) mailMessage.CC.Add(adresse);
                            }
                            else
                            {
                                mailMessage.CC.Add(TextBoxMailCC.Text);
                            }
                        }
                        if (TextBoxMailBCC.Text != "")
                        {
                            if (TextBoxMailBCC.Text.Split(';').ToList().Count > 1)
                            {
                                foreach (var adresse in TextBoxMailBCC.Text.Split(';').ToList())
                                    if (!string.IsNullOrWhiteSpace(adresse)) mailMessage.Bcc.Add(adresse);
                            }
                            else
                            {
                                mailMessage.Bcc.Add(TextBoxMailBCC.Text);
                            }
                        }
                        // The copy to the user goes in as Bcc, so the other recipients do not see
                        // it. Either the checkbox or the stored setting is enough to add it.
                        if ((EmailAnMichCheckBox.IsChecked == true) || Email.EmailSettings.CopyForMe)
                        {
                            mailMessage.Bcc.Add(Email.EmailSettings.MailAddress);
                        }
                    }
                    else if (EmailNurAnMichCheckBox.IsChecked == true)
                    {
                        // Uses the text shown in TextBlockMailAnMich, which CheckBeforeSend has
                        // already found to be non-empty.
                        mailMessage.To.Add(TextBlockMailAnMich.Text);
                    }

                    mailMessage.Subject = TextBoxMailSubject.Text;
                    mailMessage.IsBodyHtml = false;
                    mailMessage.Body = TextBoxMailMessage.Text;
                    _email.SendEmail(mailMessage, anhangList,false);
                    // Cleanup resources.
                    mailMessage.Dispose();
                    // The DialogResult is set only after _email.SendEmail has returned without an
                    // exception.
                    DialogResult = true;
                    Close();
                }
                catch (Exception e)
                {
                    // Any failure while building or sending is logged and shown to the user; the
                    // message releases its attachment files and the dialog ends with false.
                    Logger.Error(e.StackTrace);
                    mailMessage.Dispose();
                    MessageBox.Show(e.Message);
                    DialogResult = false;
                }
            }
        }

        /// <summary>
        ///     Alle felder prüfen vor dem Senden ob sie ausgefüllt sind und ob Anhaenge existieren
        /// </summary>
        private bool CheckBeforeSend()
        {
            // Stops the send and opens the settings dialog at the mail account page. After the
            // settings are fixed, the user must press send again.
            if (!Email.KontoVollstaendig)
            {
                MessageBox.Show(Strings.BITTE_SMTP_ZUGANGSDATEN);
                EinstellungenNurEine.Instance.FirmaEmail();
                EinstellungenNurEine.Instance.ShowDialog();
                return false;
            }

            // Which recipient field is required depends on the only-to-me box. The checks run in
            // order and stop at the first failure, so attachments are examined only once address
            // and subject are filled.
            if (EmailNurAnMichCheckBox.IsChecked == false)
            {
                if (TextBoxMailTo.Text == "")
                {
                    MessageBox.Show(Strings.BITTE_EMAIL);
                    return false;
                }
            }
            else
            {
                if (TextBlockMailAnMich.Text == "")
                {
                    MessageBox.Show(Strings.KEINE_EIGENE_EMAIL_ADRESSE);
                    return false;
                }
            }
            if (TextBoxMailSubject.Text == "")
            {
                MessageBox.Show(Strings.BITTE_BETREFF);
                return false;
            }
            var anhaengeInListeNichtVorhanden = new List<string>();
            // Missing files are collected first and removed afterwards, because removing during
            // this loop would shift the indices. They are removed by path, as two attachments
            // may share a name.
            for (int i = 0; i <= anhangList.Count - 1; i++)
            {
                if (!File.Exists(anhangList[i].AnhangPfad))
                    anhaengeInListeNichtVorhanden.Add(anhangList[i].AnhangName);
            }
            // The list and its text are refreshed before the message is shown. A second click then
            // sends the mail with the remaining attachments.
            anhangList.RemoveAll(x => !File.Exists(x.AnhangPfad));
            TextBoxMailAnhaenge.Text = AnhangStringList;
            ResizeTextBox(16);
            if (anhaengeInListeNichtVorhanden.Count != 0)
            {
                string namenlist = string.Join(", ", anhaengeInListeNichtVorhanden);
                MessageBox.Show(Strings.ANHANG_NICHT_GEFUNDEN + namenlist);
                return false;
            }
            return true;
        }

        /// <summary>
        ///     fügt anhang in liste ein wenn er noch nicht vorhanden
        /// </summary>
        /// <param name="name"> Anhangname </param>
        /// <param name="pfad"> Anhang Pfad </param>

        private void AnhangInListeEinfuegen(string name, string pfad)
        {
            // Deduplication is by path, so the same file is never attached twice, while two files
            // with the same name from different folders both stay.
            var anhang = new Email.Anhang(name, pfad);
            bool isexisting = anhangList.Exists(x => x.AnhangPfad == anhang.AnhangPfad);
            if (isexisting)
            {
                return;
            }
            anhangList.Add(anhang);
            TextBoxMailAnhaenge.Text = AnhangStringList;
            ResizeTextBox(16);
        }

        /// <summary>
        ///     entfernt anhang aus dem anhanglist
        /// </summary>
        /// <param name="name"> Anhang Name </param>
        private void AnhangAusListeEntfernen(string name)
        {
            if (string.IsNullOrEmpty(name)) return;
            // Removes the first entry with this name. The name must be in the list, because
            // FindIndex returns -1 otherwise and RemoveAt then throws ArgumentOutOfRangeException.
            // The key handler checks this before calling.
            anhangList.RemoveAt(anhangList.FindIndex(y => y.AnhangName == name));
            TextBoxMailAnhaenge.Text = AnhangStringList;
            ResizeTextBox(16);
        }

        private string AnhangStringList
        {
            get
            {
                string text = "";
                if (anhangList != null)
                    text = string.Join("; ", anhangList.Select(item => item.AnhangName));
                return text;
            }
        }

        /// <summary>
        ///     resizes anhang textbox
        /// </summary>
        /// <param name="zeilenhoehe"> jede zeile multipliziert mit   </param>
        ///

        private void ResizeTextBox(int zeilenhoehe)
        {
            // Returns early when LineCount is below 1, as when layout is not yet known, so the
            // heights stay as they are.
            if (TextBoxMailAnhaenge.LineCount < 1) return;
            // Each line beyond the first adds zeilenhoehe. With 3 lines and 16, this gives 32, so
            // the row becomes 57 pixels high and the box 52.
            zeilenhoehe = zeilenhoehe*(TextBoxMailAnhaenge.LineCount - 1);
            GridOneRowSixHeight.Height = new GridLength(25 + zeilenhoehe, GridUnitType.Pixel);
            TextBoxMailAnhaenge.Height = 20 + zeilenhoehe;
        }

        /// <summary>
        /// Cuts out the attachment name around position start. For "a.pdf; b.pdf; c.pdf" and start
        /// 8, the text is cut at the "; " found at 12, giving "a.pdf; b.pdf". The last "; " is at
        /// 5, so the result is "b.pdf".
        /// </summary>
        private string ErhalteSelektiertenText(int start, string text)
        {
            //text.selectionstart ist an welche stelle, text.textlength ist dann wie viele zeichner selektiert werden
            //neuer text wird als von der stelle gefiltert
            var firstindex = text.IndexOf("; ", start);

            if (firstindex != -1)
            {
                text = text.Remove(firstindex);
            }
            start = text.LastIndexOf("; ");

            // When no "; " lies before the clicked name, it is the first one and the text is
            // returned whole.
            if ((start != -1) && (start > 0))
            {
                start = start + 2;
                text = text.Remove(0, start);
            }
            return text;
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void ButtonSend_Click(object sender, RoutedEventArgs e)
        {
            SendEmail();
        }

        private void TextBoxMailAnhaenge_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            string text = TextBoxMailAnhaenge.Text;
            if (text == "") return;
            string selectedtext = ErhalteSelektiertenText(TextBoxMailAnhaenge.SelectionStart, text);
            // The selection is placed at the first occurrence of the found name in the text.
            TextBoxMailAnhaenge.Select(text.IndexOf(selectedtext), selectedtext.Length);
        }

        private void TextBoxMailAnhaenge_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Backspace etc.
            if (e.Key == Key.Delete || e.Key == Key.Back)
            {
                // Entfernt Anhang
                if (Keyboard.Modifiers == ModifierKeys.None)
                {
                    string seltext = TextBoxMailAnhaenge.SelectedText; // Anhangname
                    // Only a selection holding exactly one whole name, with no separator, removes
                    // an attachment. Names that are not in the list are ignored.
                    if (string.IsNullOrEmpty(seltext) || seltext.Contains(";")) return;
                    bool isexisting = anhangList.Exists(x => x.AnhangName == seltext);
                    if (!isexisting) return;
                    AnhangAusListeEntfernen(seltext);
                }
            }
        }


        private void ButtonMailAnhaenge_OnClick(object sender, RoutedEventArgs e)
        {
            var file = WellenexFileDialog.OpenFileDialog("Alle Dateien (*.*)|*.*");
            if (string.IsNullOrEmpty(file))
            {
                return;
            }
            // Filename, pfad holen
            string filename = file.Substring(file.LastIndexOf("\\") + 1);
            // An Anhang in Textbox Einfügen
            AnhangInListeEinfuegen(filename, file);
        }

        private void TextBoxMailMessage_OnLostFocus(object sender, RoutedEventArgs e)
        {
            CaretPosition = TextBoxMailMessage.CaretIndex;
        }

        private void ButtonSignaturEinfuegen_Click(object sender, RoutedEventArgs e)
        {
            // Replaces the current selection, or inserts at the caret when nothing is selected,
            // with the resolved signature. For "Hallo Welt" with SelectionStart 6 and
            // SelectionLength 4, the result is "Hallo " followed by the signature.
            TextBoxMailMessage.Text = String.Format("{0}{1}{2}",
                TextBoxMailMessage.Text.Substring(0, TextBoxMailMessage.SelectionStart),
                SiebKriterienString(VmEmail.Signatur),
                TextBoxMailMessage.Text.Substring(TextBoxMailMessage.SelectionStart + TextBoxMailMessage.SelectionLength));
        }
    }
}
