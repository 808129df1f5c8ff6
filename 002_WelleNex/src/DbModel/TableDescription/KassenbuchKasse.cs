using System;
using System.Collections.Generic;
using System.Linq;
using WelleNex.Apps.Cashbook;
using WelleNex.Dokumente;
using WelleNex._Resources.Languages;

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

        /// <summary>
        /// Die Kassenbucheinträge einer Zahlung auf die Rechnung: je Steuersatz der Rechnung einer,
        /// mit dem Anteil des Satzes an der Bruttosumme (der letzte Satz bekommt den Rest, damit die
        /// Einträge den Zahlbetrag genau ergeben). Die Bemerkung der Zahlung nennt danach das
        /// Kassenbuch. Null, wenn sich die Zahlung keinem Steuersatz zuordnen lässt: die Rechnung hat
        /// keine Bruttosumme, oder ein Satz hat einen negativen Anteil.
        /// </summary>
        public IEnumerable<KassenbuchEintragHilfsklasse> ErstelleKassenbuchEintraege(DokumentRechnung rechnung, Payment payment, bool istBezahlt)
        {
            var aufteilungen = DokumentRechner.Berechnung(rechnung).Aufteilungen
                .Select(a => new { a.MwStSatz, Brutto = a.NettoBetragGerundet + a.MwStBetragGerundet })
                .Where(a => a.Brutto != 0).ToList();
            decimal summeBrutto = aufteilungen.Sum(a => a.Brutto);

            if (summeBrutto <= 0 || aufteilungen.Any(a => a.Brutto < 0))
                return null;

            // Eine Teilzahlung ist als Anzahlung gekennzeichnet, die Zahlung, die die Rechnung
            // begleicht, trägt nur den Betreff.
            string text = rechnung.Betreff == null ? "" : rechnung.Betreff.Value;
            if (!istBezahlt)
                text = Strings.ANZAHLUNG + " " + text;

            var eintraege = new List<KassenbuchEintragHilfsklasse>();
            decimal rest = payment.Betrag;
            for (int i = 0; i < aufteilungen.Count; i++)
            {
                decimal betrag = i == aufteilungen.Count - 1
                    ? rest
                    : Math.Round(payment.Betrag * aufteilungen[i].Brutto / summeBrutto, 2, MidpointRounding.AwayFromZero);
                rest -= betrag;
                eintraege.Add(new KassenbuchEintragHilfsklasse
                {
                    Kassenbuchkasse = this,
                    IdKassenbuch = ID,
                    Datum = payment.Datum ?? DateTime.Now,
                    Betrag = betrag,
                    MwStProzent = aufteilungen[i].MwStSatz,
                    Text = text
                });
            }

            string vermerk = Strings.KASSENBUCH + " " + Name;
            payment.Bemerkungen = string.IsNullOrEmpty(payment.Bemerkungen) ? vermerk : payment.Bemerkungen + " " + vermerk;

            return eintraege;
        }
    }
}
