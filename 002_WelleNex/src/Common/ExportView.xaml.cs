/*
 * Shows a DataTable in a grid and saves it as a CSV file at a path picked in a save dialog,
 * formatted with the current culture. Both buttons hide the window rather than close it.
 */
using System;
using System.Data;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using WelleNex._Resources.Languages;
using WelleNex.FileUtility;

namespace WelleNex.Common
{
    /// <summary>
    /// Zeigt eine Tabelle und speichert sie als CSV-Datei, die eine Tabellenkalkulation öffnet.
    /// </summary>
    public partial class ExportView
    {
        private readonly DataTable _tabelle;

        public ExportView(string title, DataTable table)
        {
            InitializeComponent();
            Title = title;
            _tabelle = table;
            DataGridExport.ItemsSource = table.DefaultView;
        }

        private void ButtonSpeichern_Click(object sender, RoutedEventArgs e)
        {
            // The suggested file name comes from the title: "Kunden" becomes "Kunden.csv", but
            // ChangeExtension replaces whatever follows a last dot, so "Stand 1.5" becomes "Stand
            // 1.csv".
            var dialog = new SaveFileDialog
            {
                Filter = "CSV (*.csv)|*.csv",
                DefaultExt = ".csv",
                FileName = Path.ChangeExtension(Title, ".csv")
            };
            // ShowDialog returns a nullable bool, and cancelling yields false, so nothing is
            // written.
            if (dialog.ShowDialog(this) != true)
                return;

            try
            {
                CsvDatei.Schreibe(_tabelle, dialog.FileName, CultureBindingHelper.CurrentCulture);
                // The window hides only after a successful write, so it stays open for another
                // attempt when writing fails.
                Hide();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                MessageBox.Show(Strings.FEHLER_BEIM_EXPORT + Environment.NewLine + ex.Message);
            }
        }

        private void ButtonSchliessen_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }
    }
}
