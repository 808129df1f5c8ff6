using System;
using System.Linq;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Ein Eintrag im Kassenbuch einer Kasse, mit der Nummer aus deren Nummernkreis.
    /// </summary>
    [Serializable]
    public class KassenbuchEintrag : Tabelleneintrag
    {
        public int ID_KassenbuchKasse { get; set; }

        public DateTime? Datum { get; set; }

        public int Nummer { get; set; }

        /// <summary>
        /// Betrag brutto; eine Einnahme ist positiv.
        /// </summary>
        public decimal Betrag { get; set; }

        public decimal MwStProzent { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Die Kasse des Eintrags.
        /// </summary>
        public KassenbuchKasse KassenbuchKasse
        {
            get { return DAL.KassenbuchKasse.Get().FirstOrDefault(kasse => kasse.ID == ID_KassenbuchKasse); }
        }
    }
}
