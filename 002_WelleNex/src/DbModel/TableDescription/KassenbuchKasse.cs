using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Eine Kasse des Kassenbuchs mit ihrem Nummernkreis.
    /// </summary>
    [Serializable]
    public class KassenbuchKasse : Tabelleneintrag
    {
        public string Name { get; set; }

        /// <summary>
        /// Index in ResetStyle.ResetStyleItemSource: wann die Nummerierung neu beginnt.
        /// </summary>
        public int ResetStyle { get; set; }

        public decimal Anfangssaldo { get; set; }

        public int NaechsteNummer { get; set; }

        public DateTime? NaechsteNummerTimeStamp { get; set; }
    }
}
