/*
 * Prints the article lists with List & Label into a preview control inside one shared window. Each
 * public method builds or loads its data table, then Drucke sets the date variable, data source
 * and project file and prints into the preview. The Drucken button sends the preview pages to a
 * printer, and Schliessen only hides the window, so the single instance is reused.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using combit.ListLabel20;
using WelleNex._Resources.Languages;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.FileUtility;
using WelleNex.Services;

namespace WelleNex.DataViews
{
    /// <summary>
    /// Die Artikellisten (Verkaufs- und Inventurliste, Lagerbewegungen, Nachbestellungen),
    /// mit List &amp; Label in die Vorschau gedruckt.
    /// </summary>
    public partial class PrintView
    {
        private readonly ListLabel _ll;

        /// <summary>
        /// The only instance is created the first time the type is used, and the private
        /// constructor keeps anyone else from creating one.
        /// </summary>
        static PrintView()
        {
            Instance = new PrintView();
        }

        private PrintView()
        {
            // This must run before ListLabel is created, because ThePreview is set as its preview
            // control.
            InitializeComponent();
            // Ohne die AutoShow-Dialoge druckt Print gleich in die Vorschau.
            _ll = new ListLabel(CultureBindingHelper.CurrentCulture) { PreviewControl = ThePreview, AutoShowSelectFile = false, AutoShowPrintOptions = false };
        }

        public static PrintView Instance { get; private set; }

        /// <summary>
        /// Verkaufsliste, mit inventur die Inventurliste, der übergebenen Artikel.
        /// </summary>
        public void ErstelleArtikelListe(DataTable artikel, bool inventur)
        {
            // The flag is passed to the template as a variable, so one template serves both the
            // sales list and the inventory list.
            _ll.Variables.Add("Inventur", inventur);
            Drucke("Liste-Artikel.lst", "ArtikelListe", artikel);
        }

        /// <summary>
        /// Alle Lagerbewegungen mit Nummer und Name ihres Artikels.
        /// </summary>
        public void ErstelleArtikelListeLagerbewegungen()
        {
            var tabelle = new DataTable("ProductMovement");
            tabelle.Columns.Add("CodeNr", typeof(string));
            tabelle.Columns.Add("Name", typeof(string));
            tabelle.Columns.Add("Incoming", typeof(bool));
            tabelle.Columns.Add("Quantity", typeof(decimal));
            // StockTot is the article's current total stock, not the stock at the time of the
            // movement, so three movements of one article all show the same value.
            tabelle.Columns.Add("StockTot", typeof(decimal));

            StaticTables.ProductMovements.Refresh();
            foreach (var bewegung in StaticTables.ProductMovements.Collection)
            {
                // If a movement's article is no longer in the product table, the row prints with
                // an empty number and name and a stock of 0.
                var artikel = StaticTables.Products.Collection.FirstOrDefault(p => p.ID == bewegung.ID_Product);
                tabelle.Rows.Add(artikel == null ? "" : artikel.CodeNr.ToString(), artikel == null ? "" : artikel.Name,
                                 bewegung.Incoming, bewegung.Quantity, artikel == null ? 0m : artikel.StockTot);
            }
            Drucke("Liste-Artikel-Lagerbewegungen.lst", "ArtikelListeLagerbewegungen", tabelle);
        }

        /// <summary>
        /// Die Artikel ohne Bestand, die nachzubestellen sind.
        /// </summary>
        public void ArtikelListeNachbestellungen()
        {
            StaticTables.Products.Refresh();
            // The test also catches negative stock, for example an article at -2.
            var artikel = StaticTables.Products.Collection.Where(p => p.StockTot <= 0).ToList();
            Drucke("Liste-Artikel-Nachbestellen.lst", "ArtikelListeNachbestellungen", DataTableConverter.ConvertToDataTable(artikel, DataTableConverter.ConvertType.Print));
        }

        private void Drucke(string vorlage, string liste, DataTable daten)
        {
            // For example, the template "Liste-Artikel.lst" gives the title "<ARTIKEL> -
            // Liste-Artikel"; the template name is used only for the title.
            Title = Strings.ARTIKEL + " - " + Path.GetFileNameWithoutExtension(vorlage);
            try
            {
                if (!Paths.ReportsOrdnerNetzwerk.Exists())
                    Paths.ReportsOrdnerNetzwerk.Create();
                _ll.Variables.Add("Datum", DateTime.Today);
                _ll.DataSource = daten;
                // The project file is looked up by the list name, not by the template file name.
                _ll.AutoProjectFile = ListLabelHandler.GetPrintFile(liste);
                _ll.Print();
            }
            catch (Exception ex)
            {
                // A failure in creating the folder or in printing is logged with its full stack
                // trace and shown to the user, and the window stays usable.
                Logger.Error(ex.ToString());
                MessageBox.Show(Strings.DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN + Environment.NewLine + ex.Message);
            }
        }

        private void ButtonDrucken_Click(object sender, RoutedEventArgs e)
        {
            // Prints the pages the preview already holds, without loading the data again.
            ThePreview.PrintAllPages(true);
        }

        private void ButtonSchliessen_Click(object sender, RoutedEventArgs e)
        {
            // Hide is used instead of Close because a closed WPF window cannot be shown again, and
            // the static instance is reused.
            Hide();
        }
    }
}
