using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using WelleNex._Resources.Languages;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;

namespace WelleNex.DataViews
{
    /// <summary>
    /// Die Seite eines Artikels, zu der Neu, Öffnen und Kopieren der Artikelliste wechseln: seine
    /// Felder, seine Preise und sein Foto. Speichern legt den Artikel an (SelectedProduct null) oder
    /// ändert ihn und kehrt zur vorigen Seite zurück.
    /// </summary>
    public partial class ProductDataView
    {
        private Product _newProduct;

        /// <summary>
        /// Das gewählte Foto, das beim Speichern übernommen wird; null, solange keines gewählt ist.
        /// </summary>
        private string _gewaehltesFoto;

        static ProductDataView()
        {
            Instance = new ProductDataView();
        }

        private ProductDataView()
        {
            InitializeComponent();
        }

        public static ProductDataView Instance { get; private set; }

        /// <summary>
        /// Der Artikel der Liste, der bearbeitet wird; null für einen neuen Artikel.
        /// </summary>
        public Product SelectedProduct { get; set; }

        /// <summary>
        /// Der Artikel, den die Seite zeigt und speichert. Ein neuer Artikel (SelectedProduct null)
        /// beginnt ohne Foto: ein liegengebliebenes Foto eines nie gespeicherten Artikels wird
        /// gelöscht (eine Kopie legt ihres erst danach ab).
        /// </summary>
        public Product NewProduct
        {
            get { return _newProduct; }
            set
            {
                _newProduct = value;
                _gewaehltesFoto = null;
                if (SelectedProduct == null)
                {
                    try
                    {
                        File.Delete(Product.Fotodatei(0));
                    }
                    catch (Exception warning)
                    {
                        Logger.Warning(warning.StackTrace);
                    }
                }
            }
        }

        // Die Liste setzt den Artikel und ändert ihn (Kopie) vor dem Wechsel; gezeigt wird er beim Laden der Seite
        private void ProductDataView_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = null;
            DataContext = NewProduct;
            TextBoxLagerbestand.IsReadOnly = SelectedProduct != null;
            ComboBoxKunden.ItemsSource = StaticTables.Customers.Collection;
            ComboBoxLieferanten.ItemsSource = StaticTables.Distributors.Collection;
            // Die Zusatzfelder tragen die Namen der Einstellungsseite Zusatzfelder Produkte
            TextBlockZusatzfeld1.Text = Feldname(Einstellungen.Settings.Instance.ZusatzfeldProdukt1, 1);
            TextBlockZusatzfeld2.Text = Feldname(Einstellungen.Settings.Instance.ZusatzfeldProdukt2, 2);
            TextBlockZusatzfeld3.Text = Feldname(Einstellungen.Settings.Instance.ZusatzfeldProdukt3, 3);
            TextBlockZusatzfeld4.Text = Feldname(Einstellungen.Settings.Instance.ZusatzfeldProdukt4, 4);
            TextBlockZusatzfeld5.Text = Feldname(Einstellungen.Settings.Instance.ZusatzfeldProdukt5, 5);
            ZeigeFoto(_gewaehltesFoto ?? (NewProduct == null ? null : NewProduct.PhotoPath));
        }

        // Ein Zusatzfeld ohne Namen heißt nach seiner Nummer
        private static string Feldname(string name, int nummer)
        {
            return string.IsNullOrEmpty(name) ? "Zusatzfeld " + nummer : name;
        }

        private void ZeigeFoto(string pfad)
        {
            ImageFoto.Source = null;
            if (pfad == null)
            {
                return;
            }
            try
            {
                // Ganz eingelesen, damit die Datei nicht gesperrt bleibt (sie wird ersetzt und gelöscht)
                using (var stream = File.OpenRead(pfad))
                {
                    var bild = new BitmapImage();
                    bild.BeginInit();
                    bild.CacheOption = BitmapCacheOption.OnLoad;
                    bild.StreamSource = stream;
                    bild.EndInit();
                    ImageFoto.Source = bild;
                }
            }
            catch (Exception warning)
            {
                Logger.Warning(warning.ToString());
            }
        }

        private void ButtonFoto_Click(object sender, RoutedEventArgs e)
        {
            var datei = WellenexFileDialog.OpenFileDialog("Bilder (*.jpg;*.jpeg;*.png;*.bmp;*.gif)|*.jpg;*.jpeg;*.png;*.bmp;*.gif");
            if (string.IsNullOrEmpty(datei))
            {
                return;
            }
            _gewaehltesFoto = datei;
            ZeigeFoto(datei);
        }

        private void ButtonKundenpreis_Click(object sender, RoutedEventArgs e)
        {
            // Die Liste ändert sich nur, wenn keine Zeile mehr bearbeitet wird
            DataGridPreise.CommitEdit(DataGridEditingUnit.Row, true);
            var kunde = ComboBoxKunden.SelectedItem as Customer;
            if (kunde != null)
            {
                NewProduct.Productprices.Add(new ProductPrice { ID_Product = NewProduct.ID, ID_Customer = kunde.ID });
            }
        }

        private void ButtonLieferantenpreis_Click(object sender, RoutedEventArgs e)
        {
            // Die Liste ändert sich nur, wenn keine Zeile mehr bearbeitet wird
            DataGridPreise.CommitEdit(DataGridEditingUnit.Row, true);
            var lieferant = ComboBoxLieferanten.SelectedItem as Distributor;
            if (lieferant != null)
            {
                NewProduct.Productprices.Add(new ProductPrice { ID_Product = NewProduct.ID, ID_Distributor = lieferant.ID });
            }
        }

        private void ButtonAllgemeinerPreis_Click(object sender, RoutedEventArgs e)
        {
            // Die Liste ändert sich nur, wenn keine Zeile mehr bearbeitet wird
            DataGridPreise.CommitEdit(DataGridEditingUnit.Row, true);
            // Ohne Kunde und Lieferant gilt der Preis für jeden Kunden ohne eigenen Preis
            NewProduct.Productprices.Add(new ProductPrice { ID_Product = NewProduct.ID });
        }

        private void ButtonPreisEntfernen_Click(object sender, RoutedEventArgs e)
        {
            // Die Liste ändert sich nur, wenn keine Zeile mehr bearbeitet wird
            DataGridPreise.CommitEdit(DataGridEditingUnit.Row, true);
            var preis = DataGridPreise.SelectedItem as ProductPrice;
            if (preis != null)
            {
                NewProduct.Productprices.Remove(preis);
            }
        }

        private void ButtonSpeichern_Click(object sender, RoutedEventArgs e)
        {
            // Eine noch offene Eingabe in der Preistabelle zählt mit
            DataGridPreise.CommitEdit(DataGridEditingUnit.Row, true);

            var produkt = NewProduct;
            var neu = SelectedProduct == null;
            // Ein neuer Artikel nimmt das Foto mit, das er vor dem Speichern hat (das einer Kopie)
            var foto = _gewaehltesFoto ?? (neu ? produkt.PhotoPath : null);
            try
            {
                ListViews.Products.ListView.Helper.DoInsertUpdateDelete(produkt, neu ? ElementAction.Insert : ElementAction.Update, SelectedProduct);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                MessageBox.Show(Strings.FEHLER + Environment.NewLine + ex.Message);
                return;
            }

            if (foto != null)
            {
                try
                {
                    produkt.SpeichereFoto(foto);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                    MessageBox.Show(Strings.SETZEN_VON_ARTIKELBILD_FEHLGESCHLAGEN + Environment.NewLine + ex.Message);
                }
            }

            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }
    }
}
