using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Eine Zahlung, die zu einer Mahnung gebucht wurde (Tabelle PayReminderLogPayment).
    /// </summary>
    [Serializable]
    public class MahnungsZahlung : Tabelleneintrag
    {
        public int ID_DokumentRechnung { get; set; }

        public DateTime? Datum { get; set; }

        public decimal Betrag { get; set; }
    }
}
