using System;
using WelleNex.Apps.Cashbook;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Kassabuch
{
    /// <summary>
    /// Das Kassenbuch einer Kasse: bucht Einträge mit der nächsten Nummer aus deren Nummernkreis.
    /// </summary>
    public class Kassenbuch
    {
        private readonly KassenbuchKasse _kasse;

        public Kassenbuch(KassenbuchKasse kasse)
        {
            _kasse = kasse;
        }

        /// <summary>
        /// Schreibt den Eintrag einer Zahlung ins Kassenbuch. Mit nummerVergeben bekommt er die
        /// nächste freie Nummer der Kasse, und der Nummernkreis rückt weiter; sonst behält er
        /// seine Nummer.
        /// </summary>
        /// <returns>ID des neuen Kassenbucheintrags</returns>
        public int BucheZahlung(KassenbuchEintragHilfsklasse eintrag, bool nummerVergeben)
        {
            eintrag.Kassenbuchkasse = _kasse;
            eintrag.IdKassenbuch = _kasse.ID;
            if (eintrag.Datum == null)
                eintrag.Datum = DateTime.Now;

            if (nummerVergeben)
            {
                eintrag.Nummer = GetNextCashbookNumber.GetNextNumber(_kasse);
                // Eine Nummer, die im Zeitraum schon vergeben ist (etwa von Hand), wird übersprungen.
                while (GetNextCashbookNumber.HasKassenbuchEintragConflictingNumbers(eintrag))
                    eintrag.Nummer++;
                GetNextCashbookNumber.SetNextNumber(_kasse, eintrag.Nummer + 1);
            }

            var kassenbuchEintrag = new KassenbuchEintrag
            {
                ID_KassenbuchKasse = _kasse.ID,
                Datum = eintrag.Datum,
                Nummer = eintrag.Nummer,
                Betrag = eintrag.Betrag,
                MwStProzent = eintrag.MwStProzent,
                Text = eintrag.Text
            };
            // Der Zwischenspeicher wird vor dem Einfügen geladen, damit der Eintrag nicht doppelt darin steht.
            var eintraege = StaticTables.KassenbuchEintraege.Collection;
            int id = DbModel.DAL.KassenbuchEintrag.UpdateInsertDelete(kassenbuchEintrag);
            eintraege.Add(kassenbuchEintrag);
            return id;
        }
    }
}
