using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using WelleNex.FileUtility;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Artikel
    /// </summary>
    [Serializable]
    public class Product : Tabelleneintrag
    {
        private NumberString _codenr = new NumberString("");

        private ObservableCollection<ProductPrice> _productprices;

        private ObservableCollection<ProductMovement> _productmovements;

        public Product()
            : this(true)
        {
        }

        /// <summary>
        /// Mit gespeichert false ein neuer Artikel, dessen Preise und Lagerbewegungen leer beginnen;
        /// sonst werden sie beim ersten Zugriff aus den gespeicherten Zeilen des Artikels gelesen.
        /// </summary>
        public Product(bool gespeichert)
        {
            if (!gespeichert)
            {
                _productprices = new ObservableCollection<ProductPrice>();
                _productmovements = new ObservableCollection<ProductMovement>();
            }
        }

        [DisplayName("CodeNr")]
        public NumberString CodeNr
        {
            get { return _codenr; }
            set { _codenr = value; OnPropertyChanged("CodeNr"); }
        }

        public string Name { get; set; }

        public string Category { get; set; }

        public decimal PurchasePrice { get; set; }

        /// <summary>
        /// Der Lagerbestand.
        /// </summary>
        public decimal StockTot { get; set; }

        /// <summary>
        /// Ob Dokumente den Lagerbestand des Artikels buchen.
        /// </summary>
        public bool UseStock { get; set; }

        public string BarCodeNr { get; set; }

        /// <summary>
        /// Der Kurzkommentar, gedruckt als Kommentar der Position.
        /// </summary>
        public string ShortComment { get; set; }

        public string Field1 { get; set; }
        public string Field2 { get; set; }
        public string Field3 { get; set; }
        public string Field4 { get; set; }
        public string Field5 { get; set; }

        /// <summary>
        /// Die besonderen Preise des Artikels für Kunden und Lieferanten und sein allgemeiner Preis (ohne beide).
        /// </summary>
        [DisplayName("Productprices")]
        public ObservableCollection<ProductPrice> Productprices
        {
            get { return _productprices ?? (_productprices = new ObservableCollection<ProductPrice>(StaticTables.ProductPrices.Collection.Where(preis => preis.ID_Product == ID))); }
            set { _productprices = value; OnPropertyChanged("Productprices"); }
        }

        [DisplayName("ProductMovements")]
        public ObservableCollection<ProductMovement> ProductMovements
        {
            get { return _productmovements ?? (_productmovements = new ObservableCollection<ProductMovement>(StaticTables.ProductMovements.Collection.Where(bewegung => bewegung.ID_Product == ID))); }
            set { _productmovements = value; OnPropertyChanged("ProductMovements"); }
        }

        /// <summary>
        /// Das Foto des Artikels (Fotodatei), null, wenn er keines hat.
        /// </summary>
        public string PhotoPath
        {
            get
            {
                var pfad = Fotodatei(ID);
                return File.Exists(pfad) ? pfad : null;
            }
        }

        /// <summary>
        /// Die Fotodatei eines Artikels im Ordner der Artikelbilder: &lt;ID&gt;.jpg, für einen noch
        /// nicht gespeicherten Artikel (ID 0) 0_&lt;Benutzer&gt;.jpg.
        /// </summary>
        public static string Fotodatei(int id)
        {
            return Path.Combine(Paths.ArtikelbilderOrdner.AbsoluterPfad,
                id == 0 ? id + "_" + Environment.UserName + ".jpg" : id + ".jpg");
        }

        /// <summary>
        /// Legt quelle als Foto des Artikels ab, ersetzt ein vorhandenes; war quelle das Foto
        /// eines noch nicht gespeicherten Artikels, wird es verschoben.
        /// </summary>
        public void SpeichereFoto(string quelle)
        {
            var ziel = Fotodatei(ID);
            if (string.Equals(Path.GetFullPath(quelle), Path.GetFullPath(ziel), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(ziel));
            File.Copy(quelle, ziel, true);
            if (string.Equals(Path.GetFullPath(quelle), Path.GetFullPath(Fotodatei(0)), StringComparison.OrdinalIgnoreCase))
            {
                File.Delete(quelle);
            }
        }

        /// <summary>
        /// Eine Kopie zum Bearbeiten: Nummer und Preise sind eigene Objekte, damit Änderungen an
        /// der Kopie den Artikel nicht verändern.
        /// </summary>
        public object Clone()
        {
            var kopie = (Product)MemberwiseClone();
            kopie._codenr = _codenr == null ? null : new NumberString(_codenr.Value);
            kopie._productprices = new ObservableCollection<ProductPrice>(Productprices.Select(preis => (ProductPrice)preis.Clone()));
            return kopie;
        }
    }
}
