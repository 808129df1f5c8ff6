/*
 * Payment linked by ID to an invoice and a cash-book entry. Amount, discount, remarks and account
 * go through Setze with their names. AddKommentar appends text to the remarks.
 */
using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Eine Zahlung auf eine Rechnung.
    /// </summary>
    [Serializable]
    public class Payment : Tabelleneintrag
    {
        public int ID_DokumentRechnung { get; set; }

        public int ID_KassenbuchEintrag { get; set; }

        public DateTime? Datum { get; set; }

        private decimal _betrag;
        private decimal _skonto;
        private string _bemerkungen;
        private string _buchhaltungskonto;

        public decimal Betrag
        {
            get { return _betrag; }
            set { Setze(ref _betrag, value, "Betrag"); }
        }

        public decimal Skonto
        {
            get { return _skonto; }
            set { Setze(ref _skonto, value, "Skonto"); }
        }

        /// <summary>
        /// A plain auto-property, so unlike its neighbours it raises no change notification.
        /// </summary>
        public decimal MahnspesenVerzugszinsen { get; set; }

        public string Bemerkungen
        {
            get { return _bemerkungen; }
            set { Setze(ref _bemerkungen, value, "Bemerkungen"); }
        }

        public string Buchhaltungskonto
        {
            get { return _buchhaltungskonto; }
            set { Setze(ref _buchhaltungskonto, value, "Buchhaltungskonto"); }
        }

        /// <summary>
        /// Hängt den Kommentar an die Bemerkungen an; ein leerer ändert nichts.
        /// </summary>
        public void AddKommentar(string kommentar)
        {
            // A null or empty comment returns before the remarks are touched.
            if (string.IsNullOrEmpty(kommentar))
                return;

            // Appends with a space, e.g. "Bar" plus "Skonto" gives "Bar Skonto". The write goes
            // through the Bemerkungen setter.
            Bemerkungen = string.IsNullOrEmpty(Bemerkungen) ? kommentar : Bemerkungen + " " + kommentar;
        }
    }
}
