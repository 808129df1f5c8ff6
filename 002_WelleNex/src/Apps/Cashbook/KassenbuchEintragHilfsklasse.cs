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
    }
}
