/*
 * Handles the actions offered over the product list and hands them to shared singletons:
 * ListView.Instance supplies the products, ProductDataView.Instance receives the product to edit,
 * PrintView.Instance builds and shows reports, and Start.Instance switches screens. New, open and
 * copy first set ProductDataView's SelectedProduct and NewProduct, then switch to the product data
 * screen. Print requests arrive as a ProductPrintType and either convert the current product list
 * to a DataTable or let PrintView gather its own data. Delete clears the product's photo and
 * folder before removing the record and resetting the edit state.
 */
using WelleNex.Apps.Import;
using WelleNex.Common;
using WelleNex.DataViews;
using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;
using WelleNex.Extensions.Lists;
using WelleNex.Services;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using System.Globalization;
using WelleNex.Dokumente;
using System.IO;
using System.Data;
using WelleNex.FileUtility;
using System.Windows.Automation;


namespace WelleNex.ListViews.Products
{
    using Settings = WelleNex.Einstellungen.Settings;

    /// <summary>
    /// Interaction logic for TopListView.xaml
    /// </summary>
    public partial class TopListView : UserControl
    {
        /// <summary>
        /// The static constructor creates the one instance, and only this class can create or
        /// replace it, since the constructor and the Instance setter are private.
        /// </summary>
        static TopListView() { Instance = new TopListView(); }
        private TopListView()
        {
            // The command is assigned before InitializeComponent, so it already exists when the
            // XAML is loaded.
            this.PrintCommand = new RelayCommand(this.PrintExecuted);
            this.InitializeComponent();
        }
        public static TopListView Instance { get; private set; }



        public ICommand PrintCommand { get; private set; }

        private void PrintExecuted(Object parameter)
        {
            // A parameter that is null or not a ProductPrintType gives null here, and nothing is
            // printed; a type matching none of the four checks below also does nothing.
            ProductPrintType? PrintType = parameter as ProductPrintType?;
            if (PrintType != null)
            {
                // The sales list and the inventory list use the same converted table and differ
                // only in the boolean passed to ErstelleArtikelListe: false here, true for
                // Inventurliste.
                if (PrintType == ProductPrintType.Verkaufsliste)
                {
                    DataTable PrintDataTable = DataTableConverter.ConvertToDataTable(ListView.Instance.Products,
                        DataTableConverter.ConvertType.Print);
                    PrintView.Instance.ErstelleArtikelListe(PrintDataTable, false);
                    PrintView.Instance.ShowDialog();
                }
                if (PrintType == ProductPrintType.Inventurliste)
                {
                    DataTable PrintDataTable = DataTableConverter.ConvertToDataTable(ListView.Instance.Products,
                        DataTableConverter.ConvertType.Print);
                    PrintView.Instance.ErstelleArtikelListe(PrintDataTable, true);
                    PrintView.Instance.ShowDialog();
                }
                if (PrintType == ProductPrintType.Lagerbewegungen)
                {
                    // For stock movements and reorders, no table is built from the list; PrintView
                    // prepares the report itself.
                    PrintView.Instance.ErstelleArtikelListeLagerbewegungen();
                    PrintView.Instance.ShowDialog();
                    
                }
                if (PrintType == ProductPrintType.NachbestellungsListe)
                {
                    PrintView.Instance.ArtikelListeNachbestellungen();
                    PrintView.Instance.ShowDialog();
                    
                }
            }
        }

        #region Commands

        private void BackExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void NewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // SelectedProduct set to null means NewProduct is not tied to any existing list entry.
            ProductDataView.Instance.SelectedProduct = null;
            ProductDataView.Instance.NewProduct = new Product(false);

            Start.Instance.SwitchContent(SwitchContentType.ProductsData);
        }

        private void CanOpenExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only a non-null parameter is checked, but the Executed handlers cast it to Product,
            // so the bound parameter is expected to be one.
            e.CanExecute = e.Parameter != null;
        }   
        private void OpenExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Product ListSelectedProduct = (Product)e.Parameter;
            ProductDataView.Instance.SelectedProduct = ListSelectedProduct;
            // Edits go to a clone, so the product object held by the list stays unchanged while
            // the data screen is open.
            ProductDataView.Instance.NewProduct = (Product)ListSelectedProduct.Clone();

            Start.Instance.SwitchContent(SwitchContentType.ProductsData);
        }

        
        private void CanCopyExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = e.Parameter != null;
        }
        private void CopyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Product ListSelectedProduct = (Product)e.Parameter;
            ProductDataView.Instance.SelectedProduct = null;
            ProductDataView.Instance.NewProduct = (Product)ListSelectedProduct.Clone();

            // The copy keeps the master data but starts with ID 0, zero stock, and empty price and
            // movement collections.
            ProductDataView.Instance.NewProduct.ID = 0;
            ProductDataView.Instance.NewProduct.StockTot = 0;
            ProductDataView.Instance.NewProduct.Productprices = new System.Collections.ObjectModel.ObservableCollection<ProductPrice>();
            ProductDataView.Instance.NewProduct.ProductMovements = new System.Collections.ObjectModel.ObservableCollection<ProductMovement>();

            // With NetworkInUse set to "1", the number settings are reloaded first, so the
            // increment below starts from the current stored counter.
            if (Settings.Instance.NetworkInUse == "1")
            {
                Settings.Instance.RefreshNummern();
            }
            // The new article number is ArtikelnummerNn advanced by Hochzaehlen.Increment, wrapped
            // in a NumberString.
            ProductDataView.Instance.NewProduct.CodeNr = new NumberString(new Hochzaehlen(Settings.Instance.ArtikelnummerNn).Increment());

            if (System.IO.File.Exists(ListSelectedProduct.PhotoPath))
            {
                // The target name is built from the new ID, which is still 0 here, plus the
                // Windows user name, for example "0_<user>.jpg" in ArtikelbilderOrdner.
                String newPath = System.IO.Path.Combine(Paths.ArtikelbilderOrdner.AbsoluterPfad, 
                        ProductDataView.Instance.NewProduct.ID + "_" + Environment.UserName + ".jpg");
                // File.Copy without the overwrite flag throws if the target exists, so an older
                // file with that name is removed first.
                if (System.IO.File.Exists(newPath))
                {
                    System.IO.File.Delete(newPath);
                }
                System.IO.File.Copy(ListSelectedProduct.PhotoPath, newPath);
            }
            
            Start.Instance.SwitchContent(SwitchContentType.ProductsData);


        }

        private void CanDeleteExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = e.Parameter != null;
        }   
        private void DeleteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Product ListSelectedProduct = (Product)e.Parameter;

            // Any failure while removing files is logged as a warning with its stack trace, and
            // the record is still deleted below.
            try
            {
                var path = ListSelectedProduct.PhotoPath;
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                // The product's folder is named by its ID in invariant culture, for example ID 42
                // gives "42" under ArtikelOrdner, and it is deleted with all its contents.
                string pathUmsatz = System.IO.Path.Combine(Paths.ArtikelOrdner.AbsoluterPfad, ListSelectedProduct.ID.ToString(CultureInfo.InvariantCulture));
                if (System.IO.Directory.Exists(pathUmsatz))
                {
                    System.IO.Directory.Delete(pathUmsatz, true);
                }
            }
            catch (Exception warning)
            {
                Logger.Warning(warning.StackTrace);
            }

            // After the delete, both the data view and the list selection are cleared, and
            // NewProduct is reset to a fresh product.
            ListView.Helper.DoInsertUpdateDelete(ListSelectedProduct, ElementAction.Delete);
            ProductDataView.Instance.SelectedProduct = null;
            ListView.Instance.ListViewProdukte.SelectedItem = null;
            ProductDataView.Instance.NewProduct = new Product(false);
        }


        #endregion

        #region Help

        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Start.Instance.ShowHelp(Start.SwitchHelp.ProductsList);
        }

        #endregion

        /// <summary>
        /// The print menu handlers reuse PrintExecuted, each with a fixed print type.
        /// </summary>
        private void LagerbewegungPrint(object sender, RoutedEventArgs e)
        {
            PrintExecuted(ProductPrintType.Lagerbewegungen);
        }

        private void NachbestellungsListePrint(object sender, RoutedEventArgs e)
        {
            PrintExecuted(ProductPrintType.NachbestellungsListe);
        }


        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("ToDo");
        }

        private void ButtonImport_Click(object sender, RoutedEventArgs e)
        {
            WelleNex.Apps.Import.Start.ShowInstance(WelleNex.Apps.Import.Start.ImportSourceType.Product);
            // The list is reloaded after the import call returns, so it can show the imported
            // products.
            ListView.Helper.Refresh();
        }

        private void ButtonExport_Click(object sender, RoutedEventArgs e)
        {
            DataTable exportTable = DataTableConverter.ConvertDataToDataTableWithUserReadableHeaders(ListView.Instance.Products,
                DataTableConverter.ConvertType.Default);

            // A null table ends the export without opening the export view.
            if (exportTable == null)
            {
                return;
            }

            // The export view gets the ARTIKEL resource string and the table, and it is shown
            // modally.
            var exportView = new WelleNex.Common.ExportView(WelleNex._Resources.Languages.Strings.ARTIKEL, exportTable);
            exportView.ShowDialog();
        }

        private void InventurlistePrint(object sender, RoutedEventArgs e)
        {
            PrintExecuted(ProductPrintType.Inventurliste);
        }
    }
}
