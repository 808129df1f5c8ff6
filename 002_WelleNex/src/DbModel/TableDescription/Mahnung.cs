using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Eine verschickte Mahnung zu einer Rechnung (Tabelle PayReminderLog).
    /// </summary>
    [Serializable]
    public class Mahnung : Tabelleneintrag
    {
        public int ID_DokumentRechnung { get; set; }

        public DateTime? Datum { get; set; }

        /// <summary>
        /// Die Mahnstufe, unter der der Mahnschritt in den Einstellungen steht.
        /// </summary>
        public int Mahnstufe { get; set; }

        public decimal Mahnspesen { get; set; }

        public decimal Verzugszinsen { get; set; }
    }
}
