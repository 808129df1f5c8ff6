/*
 * Asks for a CSV file and, for the Product source, runs ProduktImport with the current culture. It
 * shows the number of new articles, or, on any exception, logs it and shows its message.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using WelleNex._Resources.Languages;

namespace WelleNex.Apps.Import
{
    /// <summary>
    /// Der Import: fragt nach der Datei und liest sie in die Tabelle der gewählten Quelle.
    /// </summary>
    public static class Start
    {
        public enum ImportSourceType
        {
            Product
        }

        public static void ShowInstance(ImportSourceType sourceType)
        {
            var dialog = new OpenFileDialog { Filter = "CSV (*.csv)|*.csv", DefaultExt = ".csv", Title = Strings.ARTIKEL };
            if (dialog.ShowDialog() != true)
                return;

            try
            {
                // Product is the only source type, so no other branch exists.
                if (sourceType == ImportSourceType.Product)
                {
                    var anzahl = ProduktImport.Importiere(dialog.FileName, CultureBindingHelper.CurrentCulture);
                    MessageBox.Show(string.Format(Strings.ES_WURDEN_X_ARTIKEL_IMPORTIERT, anzahl));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                MessageBox.Show(Strings.FEHLER_BEIM_IMPORT + Environment.NewLine + ex.Message);
            }
        }
    }
}
