/*
 * Collects a supplier number and an order reference, which is prefilled from the document's
 * reference text. It then asks for an .xml file, saves the e-invoice from ERechnungXml there and
 * records that folder as the document's default path.
 */
using System.IO;
using System.Windows;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard.eRechnung
{
    /// <summary>
    /// Erstellt die E-Rechnung des Dokuments als Datei zum Hochladen am Portal des Empfängers.
    /// </summary>
    public partial class CredentialsView
    {
        private readonly Dokument _dokument;

        public CredentialsView(Dokument dokument)
        {
            _dokument = dokument;
            InitializeComponent();
            if (dokument != null)
                TextBoxAuftragsreferenz.Text = dokument.ReferenzText;
        }

        private void ButtonSpeichern_Click(object sender, RoutedEventArgs e)
        {
            // Without a document, the button only closes the window.
            if (_dokument == null)
            {
                Close();
                return;
            }

            var betreff = _dokument.Betreff == null ? "" : _dokument.Betreff.Value;
            var pfad = WellenexFileDialog.SaveFileDialog("XML|*.xml", ".xml", betreff, _dokument.GetDefaultPath());
            // With no path chosen, the window stays open with its entries.
            if (string.IsNullOrEmpty(pfad))
                return;

            ERechnungXml.Erstelle(_dokument, TextBoxLieferantennummer.Text, TextBoxAuftragsreferenz.Text).Save(pfad);
            // The folder is recorded only after the file was written, so a save that throws keeps
            // the old default folder.
            _dokument.SetDefaultPath(Path.GetDirectoryName(pfad));
            Close();
        }
    }
}
