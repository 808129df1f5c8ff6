/*
 * Base for document line items. It stores quantity, net unit price, discount and tax rate, each
 * through Setze with its property name. Gross price and totals are recomputed on every read from
 * those four values. For example, Menge 2, net 50, discount 10 and tax 20 give a discount of 10, a
 * net total of 90 and a gross total of 108. Subclasses supply the parent document and the Refresh
 * methods.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Basis der Positionen eines Dokuments. Gespeichert werden Menge, Nettoeinzelpreis, Rabatt und
    /// Steuersatz; Bruttopreis und Summen werden daraus berechnet.
    /// </summary>
    [Serializable]
    public abstract class DokumentPosition : Tabelleneintrag
    {
        /// <summary>
        /// Protected so subclasses can cache the parent document they look up.
        /// </summary>
        protected Dokument _dokument;
        private int _idProduct;
        private int _posIndex;
        private string _posNummer;
        private string _hauptGruppe;
        private string _subGruppe;
        private string _artikelname;
        private string _artikelnummer;
        private string _einheit;
        private string _beschreibung;
        private decimal _menge;
        private decimal _mwStProzent;
        private decimal _einzelpreisNetto;
        private decimal _rabattProzent;
        private bool _isAlternativposition;

        /// <summary>
        /// Mit init eine neue Position mit Menge 1.
        /// </summary>
        protected DokumentPosition(bool init)
        {
            // Without init, Menge stays 0. The subclass copy constructors pass false and then copy
            // the quantity over.
            if (init)
                _menge = 1;
        }

        public abstract Dokument Dokument { get; set; }

        [DisplayName("ID_Product")]
        public int ID_Product
        {
            get { return _idProduct; }
            set { Setze(ref _idProduct, value, "ID_Product"); }
        }

        [DisplayName("PosIndex")]
        public int PosIndex
        {
            get { return _posIndex; }
            set { Setze(ref _posIndex, value, "PosIndex"); }
        }

        [DisplayName("PosNummer")]
        public string PosNummer
        {
            get { return _posNummer; }
            set { Setze(ref _posNummer, value, "PosNummer"); }
        }

        [DisplayName("HauptGruppe")]
        public string HauptGruppe
        {
            get { return _hauptGruppe; }
            set { Setze(ref _hauptGruppe, value, "HauptGruppe"); }
        }

        [DisplayName("SubGruppe")]
        public string SubGruppe
        {
            get { return _subGruppe; }
            set { Setze(ref _subGruppe, value, "SubGruppe"); }
        }

        [DisplayName("Artikelname")]
        public string Artikelname
        {
            get { return _artikelname; }
            set { Setze(ref _artikelname, value, "Artikelname"); }
        }

        [DisplayName("Artikelnummer")]
        public string Artikelnummer
        {
            get { return _artikelnummer; }
            set { Setze(ref _artikelnummer, value, "Artikelnummer"); }
        }

        [DisplayName("Einheit")]
        public string Einheit
        {
            get { return _einheit; }
            set { Setze(ref _einheit, value, "Einheit"); }
        }

        [DisplayName("Beschreibung")]
        public string Beschreibung
        {
            get { return _beschreibung; }
            set { Setze(ref _beschreibung, value, "Beschreibung"); }
        }

        [DisplayName("Menge")]
        public decimal Menge
        {
            get { return _menge; }
            set { Setze(ref _menge, value, "Menge"); }
        }

        [DisplayName("MwStProzent")]
        public decimal MwStProzent
        {
            get { return _mwStProzent; }
            set { Setze(ref _mwStProzent, value, "MwStProzent"); }
        }

        [DisplayName("EinzelpreisNetto")]
        public decimal EinzelpreisNetto
        {
            get { return _einzelpreisNetto; }
            set { Setze(ref _einzelpreisNetto, value, "EinzelpreisNetto"); }
        }

        [DisplayName("RabattProzent")]
        public decimal RabattProzent
        {
            get { return _rabattProzent; }
            set { Setze(ref _rabattProzent, value, "RabattProzent"); }
        }

        [DisplayName("IsAlternativposition")]
        public bool IsAlternativposition
        {
            get { return _isAlternativposition; }
            set { Setze(ref _isAlternativposition, value, "IsAlternativposition"); }
        }

        /// <summary>
        /// Der verknüpfte Artikel, falls es ihn gibt.
        /// </summary>
        public Product Product
        {
            // Scans the cached products on each read and returns null when none has this
            // ID_Product.
            get { return StaticTables.Products.Collection.FirstOrDefault(p => p.ID == ID_Product); }
        }

        /// <summary>
        /// Der Einzelpreis mit Steuer; gesetzt wird daraus der Nettopreis.
        /// </summary>
        public decimal? EinzelpreisBrutto
        {
            // Net 100 at 20 % gives 120. The result is typed nullable but is never null here.
            get { return EinzelpreisNetto * (1 + MwStProzent / 100); }
            // The setter divides the tax back out: 120 at 20 % stores 100. Null stores 0, and the
            // quotient is not rounded.
            set { EinzelpreisNetto = (value ?? 0) / (1 + MwStProzent / 100); }
        }

        /// <summary>
        /// Menge mal Nettopreis, abzüglich des Rabatts der Position.
        /// </summary>
        public decimal SummeNetto
        {
            // Net total after discount: 2 × 50 = 100, minus a 10 % discount of 10, gives 90.
            get { return Menge * EinzelpreisNetto - SummeRabatt; }
        }

        public decimal SummeRabatt
        {
            // The discount is taken from quantity times net unit price, before tax.
            get { return Menge * EinzelpreisNetto * RabattProzent / 100; }
        }

        public decimal SummeBrutto
        {
            // Tax is applied to the discounted net total: 90 at 20 % gives 108.
            get { return SummeNetto * (1 + MwStProzent / 100); }
        }

        /// <summary>
        /// Menge mal Einkaufspreis des Artikels; ohne Artikel 0.
        /// </summary>
        public decimal SummeEinkauf
        {
            // Looks the product up twice per read. For example, Menge 3 with a purchase price of 4
            // gives 12.
            get { return Product == null ? 0 : Menge * Product.PurchasePrice; }
        }

        public abstract bool Refresh();

        /// <summary>
        /// In both position subclasses shown, RefreshAll only returns false.
        /// </summary>
        public abstract bool RefreshAll();
    }
}
