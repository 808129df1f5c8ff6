/*
 * A single instance holds the filters that the statistics views set: range, Top, groups, customer,
 * article, distributor and carrier. Every property read builds a new DataTable from the database.
 * Report tables come from three sources: Ustat classes converted by ZuTabelle, SQL rows grouped in
 * code (ArtikelProKunde and the turnover overviews), and plain queries copied through ImZeitraum.
 * The date range is never part of the SQL; rows are filtered in memory after the query. The
 * forecast part reads dated amounts per kind through Buchungen and sums them per month in
 * GetRueckblickMonate or per year in the static ProgHoJahr methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.ListLabel;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.SalesStatistics
{
    /// <summary>
    /// Die Daten der Umsatzstatistik. Die Ansichten setzen Zeitraum und Filter; jede Tabelle wird
    /// beim Lesen aus der Datenbank gebaut, MainView kopiert sie in die DataSets der Berichte.
    /// Beträge der Prognose sind Bruttobeträge, wie die Zahlungen, mit denen sie verrechnet werden.
    /// </summary>
    public class UmsatzstatistikManager
    {
        /// <summary>
        /// Geldverkehr einer Eingangsrechnungsart: 1 ist eine Ausgabe (Geld geht hinaus), jeder
        /// andere Wert eine Einnahme.
        /// </summary>
        private const int GeldverkehrAusgabe = 1;

        /// <summary>
        /// Anzahl der Monate von GetRueckblickMonate: der laufende Monat und zwölf davor.
        /// </summary>
        private const int RueckblickMonate = 13;

        /// <summary>
        /// Created once in the static constructor, so all views share these filters. A filter set
        /// by one view stays in effect for other reports until it is set again.
        /// </summary>
        public static UmsatzstatistikManager Instance { get; private set; }

        static UmsatzstatistikManager()
        {
            Instance = new UmsatzstatistikManager();
        }

        private UmsatzstatistikManager()
        {
            // Top starts at 10; the views overwrite it only with a positive value.
            Top = 10;
        }

        #region Filter

        /// <summary>
        /// Beginn des Zeitraums; ohne Von oder Bis gilt jedes Datum.
        /// </summary>
        public DateTime? Von { get; set; }

        /// <summary>
        /// Ende des Zeitraums, einschließlich.
        /// </summary>
        public DateTime? Bis { get; set; }

        /// <summary>
        /// Anzahl der besten Kunden und Artikel.
        /// </summary>
        public int Top { get; set; }

        /// <summary>
        /// Read by KundenDieBesten, and by Kunden only while Kunde is null.
        /// </summary>
        public string Kundengruppe { get; set; }

        /// <summary>
        /// Der einzelne Kunde; ohne ihn zeigt die Tabelle Kunden die Kundengruppe.
        /// </summary>
        public TD.Customer Kunde { get; set; }

        /// <summary>
        /// Passed to every UstatProduct call, including when Produkt is set.
        /// </summary>
        public string Artikelgruppe { get; set; }

        /// <summary>
        /// Der einzelne Artikel; ohne ihn zeigt die Tabelle Artikel die Artikelgruppe.
        /// </summary>
        public TD.Product Produkt { get; set; }

        /// <summary>
        /// Die Artikelgruppe summiert je Monat statt je Monat und Artikel.
        /// </summary>
        public bool ArtikelgruppeSummiert { get; set; }

        /// <summary>
        /// Lieferant and Spediteur are read only by the three payment tables.
        /// </summary>
        public TD.Distributor Lieferant { get; set; }

        public TD.Carrier Spediteur { get; set; }

        #endregion Filter

        #region Kunden und Artikel

        public DataTable KundenDieBesten
        {
            // Each read runs the query again; reading the property twice queries twice.
            get { return ZuTabelle("KundenDieBesten", UstatCustomerBest.CreateUstatCustomerBest(Von, Bis, Top, Kundengruppe, DruckJobStatistik.BesteKunde)); }
        }

        /// <summary>
        /// Der Umsatz je Monat des Kunden oder der Kundengruppe.
        /// </summary>
        public DataTable Kunden
        {
            get
            {
                // A chosen customer takes precedence, and Kundengruppe is then ignored.
                if (Kunde != null)
                {
                    return ZuTabelle("Kunden", UstatCustomerEinzeln.CreateUstatCustomerEinzeln(Von, Bis, DruckJobStatistik.EinzelnerKunde, Kunde));
                }
                return ZuTabelle("Kunden", UstatCustomerGroup.CreateUstatCustomerGroup(Von, Bis, DruckJobStatistik.KundenGruppe, Kundengruppe));
            }
        }

        /// <summary>
        /// Die Artikel, die der Kunde (ohne Kunde: alle Kunden) im Zeitraum gekauft hat, mit
        /// Stückzahl und Umsatz je Artikel; ohne stornierte Rechnungen und Alternativpositionen.
        /// </summary>
        public DataTable ArtikelProKunde
        {
            get
            {
                var sql = "SELECT DokumentRechnung.Datum, DokumentRechnung.KundeName, DokumentRechnungPosition.ID_Product, DokumentRechnungPosition.Artikelnummer, DokumentRechnungPosition.Artikelname, " +
                          "DokumentRechnungPosition.Menge, DokumentRechnungPosition.EinzelpreisNetto, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.MwStProzent " +
                          "FROM DokumentRechnung INNER JOIN DokumentRechnungPosition ON DokumentRechnung.ID = DokumentRechnungPosition.ID_DokumentRechnung " +
                          "WHERE DokumentRechnung.Status <> 2 AND DokumentRechnungPosition.IsAlternativposition = False";
                var werte = new List<object>();
                // Without a customer, positions of all customers are read and then grouped per
                // customer name.
                if (Kunde != null)
                {
                    sql += " AND DokumentRechnung.ID_Customer = ?";
                    werte.Add(Kunde.ID);
                }
                // All matching positions are loaded first; a position whose invoice has no date
                // becomes DateTime.MinValue and passes only when no range is set.
                var positionen = DalBase.SQL_select_DataTable(sql, werte.ToArray()).Rows.Cast<DataRow>()
                    .Where(r => ImZeitraum(Datum(r["Datum"]))).ToList();

                var tabelle = new DataTable("ArtikelProKunde");
                tabelle.Columns.Add("KundeName", typeof(string));
                tabelle.Columns.Add("ArtikelNummer", typeof(string));
                tabelle.Columns.Add("ArtikelName", typeof(string));
                tabelle.Columns.Add("Stueckzahl", typeof(decimal));
                tabelle.Columns.Add("UmsatzNetto", typeof(decimal));
                tabelle.Columns.Add("UmsatzBrutto", typeof(decimal));
                // Rows are grouped by customer name, article number and article name as text, not
                // by ID_Product, so a renamed article or customer forms a separate row.
                foreach (var artikel in positionen.GroupBy(r => new { Kunde = Text(r["KundeName"]), Nummer = Text(r["Artikelnummer"]), Name = Text(r["Artikelname"]) }))
                {
                    // Each position is rounded to 2 digits before summing. For example, price 9.99
                    // × quantity 3 × (1 − 10/100) = 26.973 gives 26.97 net; with 20% VAT, 32.3676
                    // gives 32.37 gross.
                    var netto = artikel.Sum(r => Math.Round(Betrag(r["EinzelpreisNetto"]) * Betrag(r["Menge"]) * (1 - Betrag(r["RabattProzent"]) / 100), 2, MidpointRounding.AwayFromZero));
                    var brutto = artikel.Sum(r => Math.Round(Betrag(r["EinzelpreisNetto"]) * Betrag(r["Menge"]) * (1 - Betrag(r["RabattProzent"]) / 100) * (1 + Betrag(r["MwStProzent"]) / 100), 2, MidpointRounding.AwayFromZero));
                    // Stueckzahl sums the raw quantities without rounding; a null quantity or
                    // price counts as 0.
                    tabelle.Rows.Add(artikel.Key.Kunde, artikel.Key.Nummer, artikel.Key.Name, artikel.Sum(r => Betrag(r["Menge"])), netto, brutto);
                }
                return tabelle;
            }
        }

        public DataTable ArtikelDieBesten
        {
            get { return ZuTabelle("ArtikelDieBesten", new UstatProduct(Von, Bis, Top, Artikelgruppe, DruckJobStatistik.BesteArtikel, Produkt).ProdukteBeste); }
        }

        /// <summary>
        /// Der Umsatz je Monat des Artikels, sonst der Artikelgruppe (summiert oder je Artikel).
        /// </summary>
        public DataTable Artikel
        {
            get
            {
                // Precedence is Produkt first, then ArtikelgruppeSummiert, and otherwise the
                // per-article view of the group.
                if (Produkt != null)
                {
                    return ZuTabelle("Artikel", new UstatProduct(Von, Bis, Top, Artikelgruppe, DruckJobStatistik.EinzelnerArtikel, Produkt).ProdukteEinzeln);
                }
                if (ArtikelgruppeSummiert)
                {
                    return ZuTabelle("Artikel", new UstatProduct(Von, Bis, Top, Artikelgruppe, DruckJobStatistik.ArtikelgruppeSummiert).ProdukteGruppeSummiert);
                }
                return ZuTabelle("Artikel", new UstatProduct(Von, Bis, Top, Artikelgruppe, DruckJobStatistik.ArtikelProGruppe).ProdukteProGruppe);
            }
        }

        #endregion Kunden und Artikel

        #region Zahlungen

        public DataTable ZahlungenOffenePosten
        {
            get { return ZuTabelle("ZahlungenOffenePosten", new UstatPayment(Von, Bis, Kunde, Lieferant, Spediteur, DruckJobStatistik.ZahlungenOffenPosten).ZahlungenOffen); }
        }

        public DataTable ZahlungenEingaenge
        {
            get { return ZuTabelle("ZahlungenEingaenge", new UstatPayment(Von, Bis, Kunde, Lieferant, Spediteur, DruckJobStatistik.ZahlungenEingaenge).ZahlungenEingang); }
        }

        public DataTable ZahlungenAusgaenge
        {
            get { return ZuTabelle("ZahlungenAusgaenge", new UstatPayment(Von, Bis, Kunde, Lieferant, Spediteur, DruckJobStatistik.ZahlungenAusgaenge).ZahlungenAusgang); }
        }

        #endregion Zahlungen

        #region Umsatz

        /// <summary>
        /// Der Umsatz der Ausgangsrechnungen (ohne stornierte) je Tag des Zeitraums.
        /// </summary>
        public DataTable UmsatzTagesuebersicht
        {
            get { return Umsatzuebersicht("UmsatzTagesuebersicht", d => d.Date); }
        }

        public DataTable UmsatzMonatsuebersicht
        {
            get { return Umsatzuebersicht("UmsatzMonatsuebersicht", d => new DateTime(d.Year, d.Month, 1)); }
        }

        public DataTable UmsatzJahresuebersicht
        {
            get { return Umsatzuebersicht("UmsatzJahresuebersicht", d => new DateTime(d.Year, 1, 1)); }
        }

        /// <summary>
        /// zeitraum maps each invoice date to the start of its period, so all invoices of a period
        /// share one key. For example, a date in mid-March maps to the first of March for months
        /// and to the first of January for years.
        /// </summary>
        private DataTable Umsatzuebersicht(string name, Func<DateTime, DateTime> zeitraum)
        {
            // The invoice date is the one tested against the range, not a payment date.
            var rechnungen = DalBase.SQL_select_DataTable("SELECT Datum, SummeNetto, SummeBrutto FROM DokumentRechnung WHERE Status <> ?", 2).Rows.Cast<DataRow>()
                .Where(r => ImZeitraum(Datum(r["Datum"])));

            var tabelle = new DataTable(name);
            tabelle.Columns.Add("Datum", typeof(DateTime));
            tabelle.Columns.Add("Jahr", typeof(int));
            tabelle.Columns.Add("Monat", typeof(int));
            tabelle.Columns.Add("Anzahl", typeof(int));
            tabelle.Columns.Add("UmsatzNetto", typeof(decimal));
            tabelle.Columns.Add("UmsatzBrutto", typeof(decimal));
            // Periods without invoices get no row; rows are ordered by period start.
            foreach (var gruppe in rechnungen.GroupBy(r => zeitraum(Datum(r["Datum"]))).OrderBy(g => g.Key))
            {
                // Jahr and Monat come from the key, so in the year overview Monat is always 1.
                tabelle.Rows.Add(gruppe.Key, gruppe.Key.Year, gruppe.Key.Month, gruppe.Count(), gruppe.Sum(r => Betrag(r["SummeNetto"])), gruppe.Sum(r => Betrag(r["SummeBrutto"])));
            }
            return tabelle;
        }

        #endregion Umsatz

        #region Dokumente

        public DataTable DokumenteAngebote
        {
            get { return Dokumente("Angebote", "DokumentAngebot"); }
        }

        public DataTable DokumenteAuftraege
        {
            get { return Dokumente("Auftraege", "DokumentAuftrag"); }
        }

        public DataTable DokumenteLieferscheine
        {
            get { return Dokumente("Lieferscheine", "DokumentLieferschein"); }
        }

        public DataTable DokumenteAusgangsrechnungen
        {
            get { return Dokumente("Ausgangsrechnungen", "DokumentRechnung"); }
        }

        public DataTable DokumenteGutschriften
        {
            get { return Dokumente("Gutschriften", "DokumentGutschrift"); }
        }

        public DataTable DokumenteBestellungen
        {
            get { return Dokumente("Bestellungen", "DokumentBestellung"); }
        }

        /// <summary>
        /// Die Zahlungseingänge im Zeitraum; REID ist die ID der bezahlten Ausgangsrechnung.
        /// </summary>
        public DataTable DokumenteAusgangsrechnungenEingaenge
        {
            get
            {
                // ImZeitraum tests the column named Datum, which here is Payment.Datum, so
                // payments are filtered by payment date and not by invoice date.
                return ImZeitraum("AusgangsrechnungenEingaenge", DalBase.SQL_select_DataTable(
                    "SELECT Payment.ID, Payment.ID_DokumentRechnung AS REID, DokumentRechnung.Betreff, DokumentRechnung.KundeName, Payment.Datum, Payment.Betrag, Payment.Skonto, Payment.MahnspesenVerzugszinsen, Payment.Bemerkungen " +
                    "FROM Payment INNER JOIN DokumentRechnung ON Payment.ID_DokumentRechnung = DokumentRechnung.ID ORDER BY Payment.Datum"));
            }
        }

        public DataTable DokumenteEingangsrechnungen
        {
            get
            {
                // The LEFT JOIN keeps incoming invoices without a type; their RechnungsArt and
                // Geldverkehr are null.
                return ImZeitraum("Eingangsrechnungen", DalBase.SQL_select_DataTable(
                    "SELECT Eingangsrechnung.ID, Eingangsrechnung.Buchungsnummer, Eingangsrechnung.Rechnungsnummer, Eingangsrechnung.Rechnungssteller, Eingangsrechnung.Datum, Eingangsrechnung.Betrag, " +
                    "EingangsrechnungRechnungsart.Name AS RechnungsArt, EingangsrechnungRechnungsart.Geldverkehr " +
                    "FROM Eingangsrechnung LEFT JOIN EingangsrechnungRechnungsart ON Eingangsrechnung.ID_EingangsrechnungRechnungsart = EingangsrechnungRechnungsart.ID ORDER BY Eingangsrechnung.Datum"));
            }
        }

        /// <summary>
        /// Die Zahlungen auf Eingangsrechnungen im Zeitraum, je mit ID_Eingangsrechnung.
        /// </summary>
        public DataTable DokumenteAusgaenge
        {
            get
            {
                return ImZeitraum("Ausgaenge", DalBase.SQL_select_DataTable(
                    "SELECT EingangsrechnungZahlung.ID, EingangsrechnungZahlung.ID_Eingangsrechnung, EingangsrechnungZahlung.Datum, EingangsrechnungZahlung.Konto AS Zahlungsart, EingangsrechnungZahlung.Betrag " +
                    "FROM EingangsrechnungZahlung ORDER BY EingangsrechnungZahlung.Datum"));
            }
        }

        private DataTable Dokumente(string name, string dokumentTabelle)
        {
            // The table name is built into the SQL in brackets; the only callers are the six
            // properties above, each with a fixed name.
            return ImZeitraum(name, DalBase.SQL_select_DataTable(
                "SELECT ID, Betreff, Datum, Status, ID_Customer, KundeNummer, KundeName, SummeNetto, SummeBrutto, OffeneBetrag FROM [" + dokumentTabelle + "] ORDER BY Datum"));
        }

        /// <summary>
        /// Die Zeilen der Abfrage, deren Datum im Zeitraum liegt, als Tabelle des Namens.
        /// </summary>
        private DataTable ImZeitraum(string name, DataTable abfrage)
        {
            // Clone copies the columns without rows; ImportRow then copies each row in range with
            // its values.
            var tabelle = abfrage.Clone();
            tabelle.TableName = name;
            foreach (DataRow row in abfrage.Rows)
            {
                if (ImZeitraum(Datum(row["Datum"])))
                {
                    tabelle.ImportRow(row);
                }
            }
            return tabelle;
        }

        #endregion Dokumente

        #region Prognose

        /// <summary>
        /// Die Monatssummen einer Art für den laufenden Monat (Zeile 0) und die zwölf Monate davor:
        /// Spalte 0 der Betrag, Spalte 1 das Jahr, Spalte 2 der Monat. Null für eine unbekannte Art
        /// und wenn die Buchungen nicht gelesen werden können, etwa weil einer ein Datum fehlt.
        /// </summary>
        public DataTable GetRueckblickMonate(string art)
        {
            List<Tuple<DateTime, decimal>> buchungen;
            try
            {
                // Any exception from the query or the conversion is logged with the kind and then
                // returns null, as an unknown kind does.
                buchungen = Buchungen(art);
            }
            catch (Exception ex)
            {
                Logger.Error("Umsatzstatistik " + art + ": " + ex.Message);
                return null;
            }
            if (buchungen == null)
            {
                return null;
            }

            var tabelle = new DataTable(art);
            tabelle.Columns.Add("Betrag", typeof(decimal));
            tabelle.Columns.Add("Jahr", typeof(int));
            tabelle.Columns.Add("Monat", typeof(int));
            // i counts back from the current local month, so in a March, rows run from March down
            // to March of the year before. Von and Bis do not apply here.
            var monat = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            for (int i = 0; i < RueckblickMonate; i++)
            {
                var beginn = monat.AddMonths(-i);
                // The upper bound is exclusive, so a booking at midnight on the first of a month
                // counts for that month. Each month scans all bookings once.
                var summe = buchungen.Where(b => b.Item1 >= beginn && b.Item1 < beginn.AddMonths(1)).Sum(b => b.Item2);
                tabelle.Rows.Add(summe, beginn.Year, beginn.Month);
            }
            return tabelle;
        }

        public static double ProgHoJahrGetTotalUmsatz(int jahr)
        {
            return JahresSumme("Umsatz", jahr);
        }

        public static double ProgHoJahrGetTotalEingaenge(int jahr)
        {
            return JahresSumme("Eingang", jahr);
        }

        public static double ProgHoJahrGetTotalAusgaenge(int jahr)
        {
            return JahresSumme("Ausgaenge", jahr);
        }

        public static double ProgHoJahrGetTotalGutschriften(int jahr)
        {
            return JahresSumme("Gutschriften", jahr);
        }

        private static double JahresSumme(string art, int jahr)
        {
            // The whole calendar year is summed regardless of Von and Bis, and the decimal total
            // is converted to double only at the end. Exceptions from Buchungen reach the caller,
            // and an unknown kind would fail on null.
            return (double)Buchungen(art).Where(b => b.Item1.Year == jahr).Sum(b => b.Item2);
        }

        /// <summary>
        /// Datum und Betrag jeder Buchung einer Art der Prognose; null für eine unbekannte Art.
        /// </summary>
        private static List<Tuple<DateTime, decimal>> Buchungen(string art)
        {
            string sql;
            object[] werte;
            switch (art)
            {
                case "Umsatz":
                    // Umsatz and Gutschriften use gross totals of all documents except status 2;
                    // Offen reads OffeneBetrag of status 3 only.
                    sql = "SELECT Datum, SummeBrutto AS Betrag FROM DokumentRechnung WHERE Status <> ?";
                    werte = new object[] { 2 };
                    break;
                case "Offen":
                    sql = "SELECT Datum, OffeneBetrag AS Betrag FROM DokumentRechnung WHERE Status = ?";
                    werte = new object[] { 3 };
                    break;
                case "Gutschriften":
                    sql = "SELECT Datum, SummeBrutto AS Betrag FROM DokumentGutschrift WHERE Status <> ?";
                    werte = new object[] { 2 };
                    break;
                case "Eingang":
                    // Every payment counts, without any status filter on the invoice.
                    sql = "SELECT Datum, Betrag FROM Payment";
                    werte = new object[0];
                    break;
                case "Eingangsrechnungen":
                    sql = "SELECT Datum, Betrag FROM Eingangsrechnung";
                    werte = new object[0];
                    break;
                case "EingangsrechnungenEinnahmen":
                    // The inner join drops incoming invoices without a type; types with
                    // Geldverkehr other than 1 count as income.
                    sql = "SELECT Eingangsrechnung.Datum, Eingangsrechnung.Betrag FROM Eingangsrechnung INNER JOIN EingangsrechnungRechnungsart ON Eingangsrechnung.ID_EingangsrechnungRechnungsart = EingangsrechnungRechnungsart.ID " +
                          "WHERE EingangsrechnungRechnungsart.Geldverkehr <> ?";
                    werte = new object[] { GeldverkehrAusgabe };
                    break;
                // Both kinds share one query and differ only in the comparison: Ausgaenge takes
                // payments on types whose Geldverkehr equals 1, the other kind those on every
                // other type.
                case "EingangsrechnungenEinnahmenZahlungen":
                case "Ausgaenge":
                    sql = "SELECT EingangsrechnungZahlung.Datum, EingangsrechnungZahlung.Betrag FROM (EingangsrechnungZahlung INNER JOIN Eingangsrechnung ON EingangsrechnungZahlung.ID_Eingangsrechnung = Eingangsrechnung.ID) " +
                          "INNER JOIN EingangsrechnungRechnungsart ON Eingangsrechnung.ID_EingangsrechnungRechnungsart = EingangsrechnungRechnungsart.ID " +
                          "WHERE EingangsrechnungRechnungsart.Geldverkehr " + (art == "Ausgaenge" ? "=" : "<>") + " ?";
                    werte = new object[] { GeldverkehrAusgabe };
                    break;
                default:
                    return null;
            }
            // A null amount counts as 0; the date is converted without the DBNull check that Datum
            // applies.
            return DalBase.SQL_select_DataTable(sql, werte).Rows.Cast<DataRow>()
                .Select(r => Tuple.Create(Convert.ToDateTime(r["Datum"]), Betrag(r["Betrag"]))).ToList();
        }

        #endregion Prognose

        #region Hilfsmethoden

        /// <summary>
        /// Von und Bis gelten nur zusammen; Bis schließt seinen ganzen Tag ein.
        /// </summary>
        private bool ImZeitraum(DateTime datum)
        {
            // Only the date parts of Von and Bis count. For example, Von on the 5th and Bis on the
            // 10th accept 00:00 of the 5th up to, but not including, 00:00 of the 11th.
            return Von == null || Bis == null || (datum >= Von.Value.Date && datum < Bis.Value.Date.AddDays(1));
        }

        private static DateTime Datum(object wert)
        {
            // A missing date becomes DateTime.MinValue, which lies before any range and so passes
            // only while Von or Bis is null.
            return wert == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(wert);
        }

        private static decimal Betrag(object wert)
        {
            // DBNull counts as 0 in every sum.
            return wert == DBNull.Value ? 0 : Convert.ToDecimal(wert);
        }

        private static string Text(object wert)
        {
            // DBNull becomes "", so missing names still group together.
            return wert == DBNull.Value ? "" : Convert.ToString(wert);
        }

        /// <summary>
        /// Eine Tabelle mit einer Spalte je öffentlicher Eigenschaft der Zeilen der Ustat-Klasse.
        /// </summary>
        private static DataTable ZuTabelle<T>(string name, IEnumerable<T> zeilen)
        {
            var tabelle = new DataTable(name);
            var eigenschaften = typeof(T).GetProperties();
            foreach (var eigenschaft in eigenschaften)
            {
                // A nullable property becomes a column of its underlying type, because DataColumn
                // does not accept Nullable types; null values are stored as DBNull below.
                tabelle.Columns.Add(eigenschaft.Name, Nullable.GetUnderlyingType(eigenschaft.PropertyType) ?? eigenschaft.PropertyType);
            }
            foreach (var zeile in zeilen)
            {
                // Values come from the same property array as the columns, so their order always
                // matches.
                tabelle.Rows.Add(eigenschaften.Select(e => e.GetValue(zeile, null) ?? DBNull.Value).ToArray());
            }
            return tabelle;
        }

        #endregion Hilfsmethoden
    }
}
