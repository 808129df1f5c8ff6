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

        public decimal Betrag { get; set; }

        public decimal Skonto { get; set; }

        public decimal MahnspesenVerzugszinsen { get; set; }

        public string Bemerkungen { get; set; }

        public string Buchhaltungskonto { get; set; }
    }
}
