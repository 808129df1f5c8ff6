/*
 * Loads every outgoing payment with a positive amount, joined to its incoming invoice and invoice
 * type, and turns the rows into objects by matching column names to properties. The result is then
 * filtered in memory by customer, distributor, carrier and date range. Only the ZahlungenAusgaenge
 * statistic type runs the query; any other type, or a filter that leaves nothing, yields a single
 * placeholder row, so the caller always gets at least one record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    using Customer = WelleNex.DbModel.TableDescription.Customer;
    using Distributor = WelleNex.DbModel.TableDescription.Distributor;
    using Carrier = WelleNex.DbModel.TableDescription.Carrier;
/// <summary>
/// Class UstatPaymentOutgoing.
/// </summary>
internal class UstatPaymentOutgoing
{
    /// <summary>
    /// SQL-statement to get the payment-outgoing-Statistics
    /// </summary>
    private static string sqlstring = "SELECT DateValue(EingangsrechnungZahlung.Datum) AS Datum, EingangsrechnungZahlung.Konto AS Zahlungsart," +
                                      " EingangsrechnungZahlung.Betrag, EingangsrechnungRechnungsart.Name AS RechnungsArt, EingangsrechnungRechnungsart.Geldverkehr," +
                                      " Eingangsrechnung.Buchungsnummer AS BuchungsNummer, Eingangsrechnung.Rechnungssteller AS RechnungsSteller, Eingangsrechnung.ID_Customer," +
                                      " Eingangsrechnung.ID_Distributor, Eingangsrechnung.ID_Carrier, Eingangsrechnung.Rechnungsnummer AS RechnungsNummer" +
                                      " FROM EingangsrechnungZahlung INNER JOIN ((((EingangsrechnungRechnungsart INNER JOIN Eingangsrechnung " +
                                      "ON EingangsrechnungRechnungsart.ID = Eingangsrechnung.ID_EingangsrechnungRechnungsart) LEFT JOIN Customer " +
                                      " ON Eingangsrechnung.ID_Customer = Customer.ID) LEFT JOIN Carrier ON Eingangsrechnung.ID_Carrier = Carrier.ID) " +
                                      "LEFT JOIN Distributor ON Eingangsrechnung.ID_Distributor = Distributor.ID) " +
                                      " ON EingangsrechnungZahlung.ID_Eingangsrechnung = Eingangsrechnung.ID WHERE (((EingangsrechnungZahlung.Betrag)>0));";

    /// <summary>
    /// Creates the payment outgoing.
    /// </summary>
    internal static List<UstatPaymentOutgoing> CreatePaymentOutgoing(DateTime? von, DateTime? bis, Customer customer, Distributor distributor, Carrier carrier, DruckJobStatistik type)
    {
        // tlist is narrowed step by step; rlist stays empty unless the statistic type matches,
        // which leads to the placeholder row below.
        List<UstatPaymentOutgoing> tlist = new List<UstatPaymentOutgoing>();
        List<UstatPaymentOutgoing> rlist = new List<UstatPaymentOutgoing>();
        if (type == DruckJobStatistik.ZahlungenAusgaenge)
        {
            // The query takes no parameters, so every payment with Betrag > 0 is loaded on each
            // call and all narrowing happens afterwards.
            var table = DalBase.SQL_select_DataTable(sqlstring);
            tlist = ConvertToObject(table);

            // The filters combine; a null argument skips its filter. A NULL foreign key from the
            // left joins leaves the ID property at 0, so such rows drop out once a filter with a
            // nonzero ID is applied.
            if (customer != null)
            {
                tlist = tlist.Where(w => w.ID_Customer == customer.ID).ToList();
            }
            if (distributor != null)
            {
                tlist = tlist.Where(w => w.ID_Distributor == distributor.ID).ToList();
            }
            if (carrier != null)
            {
                tlist = tlist.Where(w => w.ID_Carrier == carrier.ID).ToList();
            }
            // The date filter needs both bounds; with only one given, no date filtering happens.
            // Both ends are inclusive, and Datum holds only a date, so a bis of the 31st at
            // midnight still keeps payments dated the 31st.
            if (von != null && bis != null)
            {
                tlist = tlist.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList();
            }
            rlist = tlist;
        }

        // The placeholder has today's date and its "keine Daten gefunden" text as the
        // RechnungsSteller, so it shows up in the report as a visible row.
        if (rlist.Count() == 0)
        {
            rlist.Add(new UstatPaymentOutgoing
            {
                RechnungsNummer = "",
                Betrag = 0,
                RechnungsArt = "Rechnung",
                Geldverkehr = 1,
                BuchungsNummer = "",
                RechnungsSteller = "keine Daten gefunden",
                ID_Carrier = 0,
                ID_Customer = 0,
                ID_Distributor = 0,
                Datum = DateTime.Today,
                Zahlungsart = "Bar",
            });
        }

        // Newest payments come first; rows on the same day are ordered by booking number
        // descending, compared as strings.
        return rlist.OrderByDescending(o => o.Datum).ThenByDescending(o => o.BuchungsNummer).ToList();
    }

    /// <summary>
    /// Convert Datatable to Object list.
    /// </summary>
    private static List<UstatPaymentOutgoing> ConvertToObject(System.Data.DataTable dt)
    {
        var templist = new List<UstatPaymentOutgoing>();
        foreach (System.Data.DataRow row in dt.Rows)
        {
            UstatPaymentOutgoing item = new UstatPaymentOutgoing();
            foreach (System.Data.DataColumn field in dt.Columns)
            {
                // Columns are matched to properties by name, which is why the query uses aliases
                // such as AS Zahlungsart. A column with no public property of the same name is
                // ignored.
                PropertyInfo propertyInfo = typeof(UstatPaymentOutgoing).GetProperty(field.ColumnName);
                if (propertyInfo != null)
                {
                    // A DBNull value is skipped, so the property keeps its default: 0 for numbers,
                    // null for strings and DateTime.MinValue for dates.
                    if (row[field] != DBNull.Value)
                    {
                        // Nullable types are unwrapped because Convert.ChangeType cannot target
                        // Nullable<T>. The conversion then adapts the database's numeric or text
                        // type to the property, for example Geldverkehr to int, and it throws if a
                        // value cannot be converted.
                        Type convertTo = Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType;
                        propertyInfo.SetValue(item, Convert.ChangeType(row[field], convertTo), null);
                    }
                }
            }
            templist.Add(item);
        }
        return templist;

    }

    /// <summary>
    /// Gets or sets the ID of the customer
    /// </summary>
    public int ID_Customer { get; set; }

    /// <summary>
    /// Gets or sets the ID of the distributor
    /// </summary>
    public int ID_Distributor { get; set; }

    /// <summary>
    /// Gets or sets the ID of the carrier
    /// </summary>
    public int ID_Carrier { get; set; }

    /// <summary>
    /// Gets or sets the Datum.
    /// </summary>
    public DateTime Datum { get; set; }

    /// <summary>
    /// Gets or sets the Zahlungsart.
    /// </summary>
    public string Zahlungsart { get; set; }

    /// <summary>
    /// Gets or sets the Betrag.
    /// </summary>
    public decimal Betrag { get; set; }

    /// <summary>
    /// Gets or sets the RechnungsArt.
    /// </summary>
    public string RechnungsArt { get; set; }

    /// <summary>
    /// Gets or sets the Geldverkehr.
    /// </summary>
    public int Geldverkehr { get; set; }

    /// <summary>
    /// Gets or sets the Buchungsnummer.
    /// </summary>
    public string BuchungsNummer { get; set; }

    
    /// <summary>
    /// Gets or sets the RechnungsSteller.
    /// </summary>
    public string RechnungsSteller { get; set; }

    /// <summary>
    /// Gets or sets the Rechnungsnummer.
    /// </summary>
    public string RechnungsNummer { get; set; }

}
}
