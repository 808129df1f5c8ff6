using System.Collections.Generic;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Dokumente
{
    /// <summary>
    /// Berechnet die Summen eines Dokuments. Alternativpositionen zählen nicht. Rabatt, Zuschlag und
    /// Versandkosten des Dokuments gehen mit ihrem eigenen Steuersatz in die Aufteilung ein: der
    /// Rabatt als RabattNetto plus RabattProzent der Positionssumme, der Zuschlag ebenso, die
    /// Versandkosten als VersandkostenNetto. Die Steuer wird je Satz auf den gerundeten Nettobetrag
    /// berechnet und gerundet; ohne Mehrwertsteuer (NotUseMwst) ist jeder Satz 0.
    /// </summary>
    public static class DokumentRechner
    {
        /// <summary>
        /// Netto- und Steuerbetrag eines Steuersatzes.
        /// </summary>
        public class MwStAufteilung
        {
            public decimal MwStSatz { get; set; }

            public decimal NettoBetragGerundet { get; set; }

            public decimal MwStBetragGerundet { get; set; }
        }

        public class DokumentSummen
        {
            public DokumentSummen()
            {
                Aufteilungen = new List<MwStAufteilung>();
            }

            /// <summary>
            /// Je Steuersatz einer, aufsteigend nach Satz.
            /// </summary>
            public IList<MwStAufteilung> Aufteilungen { get; private set; }

            public List<decimal> MwStList
            {
                get { return Aufteilungen.Select(a => a.MwStSatz).ToList(); }
            }

            public decimal SummeRabatt { get; set; }

            public decimal SummeZuschlag { get; set; }

            public decimal SummeVersandkosten { get; set; }

            public decimal SummeNetto
            {
                get { return Aufteilungen.Sum(a => a.NettoBetragGerundet); }
            }

            public decimal SummeMwst
            {
                get { return Aufteilungen.Sum(a => a.MwStBetragGerundet); }
            }

            public decimal SummeBrutto
            {
                get { return SummeNetto + SummeMwst; }
            }
        }

        public static DokumentSummen Berechnung(Dokument dokument)
        {
            return Summen(dokument, dokument.Positionen, true);
        }

        /// <summary>
        /// Die Summen je Kapitel (HauptGruppe), in der Reihenfolge ihrer ersten Position; ohne
        /// Rabatt, Zuschlag und Versandkosten des Dokuments.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, DokumentSummen>> BerechnungUeberGruppen(Dokument dokument)
        {
            return dokument.Positionen.Where(p => p != null).GroupBy(p => p.HauptGruppe ?? "")
                .Select(kapitel => new KeyValuePair<string, DokumentSummen>(kapitel.Key, Summen(dokument, kapitel, false))).ToList();
        }

        private static DokumentSummen Summen(Dokument dokument, IEnumerable<DokumentPosition> alle, bool mitDokumentwerten)
        {
            var positionen = alle.Where(p => p != null && !p.IsAlternativposition).ToList();
            var positionsSumme = positionen.Sum(p => p.SummeNetto);
            var summen = new DokumentSummen();
            if (mitDokumentwerten)
            {
                summen.SummeRabatt = Runde.Betrag(dokument.RabattNetto + positionsSumme * dokument.RabattProzent / 100);
                summen.SummeZuschlag = Runde.Betrag(dokument.ZuschlagNetto + positionsSumme * dokument.ZuschlagProzent / 100);
                summen.SummeVersandkosten = Runde.Betrag(dokument.VersandkostenNetto);
            }

            var betraege = positionen.Select(p => new KeyValuePair<decimal, decimal>(p.MwStProzent, p.SummeNetto)).ToList();
            if (summen.SummeRabatt != 0)
                betraege.Add(new KeyValuePair<decimal, decimal>(dokument.RabattMwStProzent, -summen.SummeRabatt));
            if (summen.SummeZuschlag != 0)
                betraege.Add(new KeyValuePair<decimal, decimal>(dokument.ZuschlagMwStProzent, summen.SummeZuschlag));
            if (summen.SummeVersandkosten != 0)
                betraege.Add(new KeyValuePair<decimal, decimal>(dokument.VersandkostenMwStProzent, summen.SummeVersandkosten));

            foreach (var satz in betraege.GroupBy(b => dokument.NotUseMwst ? 0 : b.Key).OrderBy(g => g.Key))
            {
                var netto = Runde.Betrag(satz.Sum(b => b.Value));
                summen.Aufteilungen.Add(new MwStAufteilung { MwStSatz = satz.Key, NettoBetragGerundet = netto, MwStBetragGerundet = Runde.Betrag(netto * satz.Key / 100) });
            }
            return summen;
        }
    }
}
