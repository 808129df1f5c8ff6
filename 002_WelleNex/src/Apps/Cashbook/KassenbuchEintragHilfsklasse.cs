using System;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.Cashbook
{
    /// <summary>
    /// Ein Kassenbucheintrag, der mit einer Zahlung entsteht und erst mit dem Dokument gespeichert
    /// wird.
    /// </summary>
    public class KassenbuchEintragHilfsklasse
    {
        public KassenbuchKasse Kassenbuchkasse { get; set; }

        public DateTime? Datum { get; set; }

        public int Nummer { get; set; }

        public int IdKassenbuch { get; set; }

        /// <summary>
        /// Betrag brutto, zum Steuersatz MwStProzent.
        /// </summary>
        public decimal Betrag { get; set; }

        public decimal MwStProzent { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Index der Zahlung in den Payments der Rechnung, zu der der Eintrag gehört.
        /// </summary>
        public int PaymentListIndex { get; set; }

        /// <summary>
        /// Das Kassenbuch, das den Eintrag beim Speichern des Dokuments bucht.
        /// </summary>
        public Kassabuch.Kassenbuch Kassenbuch
        {
            get { return new Kassabuch.Kassenbuch(Kassenbuchkasse); }
        }
    }
}
