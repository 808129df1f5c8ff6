using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    using Customer = WelleNex.DbModel.TableDescription.Customer;
/// <summary>
/// Class UstatPaymentOP.
/// </summary>
internal class UstatPaymentOP
{
    /// <summary>
    /// SQL-statement to get the Offenen-Posten-Zahlungsverkehr-Statistics
    /// </summary>
    private static string sqlstring = "SELECT DokumentRechnung.Betreff, DokumentRechnung.MahnStatus, DokumentRechnung.ID_Customer," +
                                      " DateValue(DokumentRechnung.Datum) AS Datum, DokumentRechnung.KundeName, DokumentRechnung.KundeAdresse, DokumentRechnung.KundePLZ," +
                                      " DokumentRechnung.KundeOrt, DokumentRechnung.KundeLand, DokumentRechnung.KundeTelefon, DokumentRechnung.KundeEmail, Sum(DokumentRechnung.SummeBrutto)" +
                                      " AS RechnungsBetrag, DokumentRechnung.OffeneBetrag FROM DokumentRechnung" +
                                      " WHERE DokumentRechnung.Status=3 GROUP BY DokumentRechnung.Betreff, DokumentRechnung.MahnStatus, DateValue(DokumentRechnung.Datum)," +
                                      " DokumentRechnung.KundeName, DokumentRechnung.KundeAdresse, DokumentRechnung.KundePLZ, DokumentRechnung.KundeOrt, DokumentRechnung.KundeLand," +
                                      " DokumentRechnung.KundeTelefon, DokumentRechnung.KundeEmail, DokumentRechnung.OffeneBetrag, DokumentRechnung.ID_Customer;";

    /// <summary>
    /// Creates the payment op.
    /// </summary>
    internal static List<UstatPaymentOP> CreatePaymentOP(DateTime? von, DateTime? bis, Customer customer, DruckJobStatistik type)
    {
        // Both lists start empty so that any report type other than open items falls through to
        // the placeholder row below.
        List<UstatPaymentOP> tlist = new List<UstatPaymentOP>();
        List<UstatPaymentOP> rlist = new List<UstatPaymentOP>();
        if (type == DruckJobStatistik.ZahlungenOffenPosten)
        {
            // The whole result set is loaded and filtered in memory, so every filter below runs
            // after the query and costs a full read of all invoices with status 3.
            var table = DalBase.SQL_select_DataTable(sqlstring);
            tlist = ConvertToObject(table);

            if (customer != null)
            {
                // A customer filter matches on ID_Customer only; rows whose column was DBNull keep
                // the default 0 and never match a real customer.
                tlist = tlist.Where(w => w.ID_Customer == customer.ID).ToList();
            }
            // The date range applies only when both bounds are given; a single bound is ignored
            // and the list stays unfiltered by date.
            if (von != null && bis != null)
            {
                
                // Both bounds are inclusive and compared against the date part of the invoice
                // date, so a bis value with a time of day still covers that whole day.
                tlist = tlist.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList();
            }
            rlist = tlist;
        }

        // When nothing matched, one placeholder row is returned so the printout has at least one
        // record to render instead of an empty list.
        if (rlist.Count() == 0)
        {
            rlist.Add(new UstatPaymentOP
            {
                KundePLZ = "",
                MahnStatus = 0,
                OffeneBetrag = 0,
                RechnungsBetrag = 0,
                KundeEmail = "",
                KundeAdresse = "",
                KundeOrt = "",
                KundeTelefon = "",
                KundeLand = "",
                Betreff = "keine Daten vorhanden",
                Datum = DateTime.Today,
                KundeName = "",
            });
        }

        // Sorted oldest first; the placeholder row carries today's date.
        return rlist.OrderBy(o => o.Datum).ToList();



    }

    /// <summary>
    /// Convert Datatable to Object list.
    /// </summary>
    private static List<UstatPaymentOP> ConvertToObject(System.Data.DataTable dt)
    {
        var templist = new List<UstatPaymentOP>();
        // Each row becomes one object; columns are matched to properties by exact name, so a
        // column alias in the SQL must equal the property name or its value is dropped.
        foreach (System.Data.DataRow row in dt.Rows)
        {
            UstatPaymentOP item = new UstatPaymentOP();
            foreach (System.Data.DataColumn field in dt.Columns)
            {
                PropertyInfo propertyInfo = typeof(UstatPaymentOP).GetProperty(field.ColumnName);
                if (propertyInfo != null)
                {
                    // DBNull values are skipped and the property keeps its default, 0 for numbers
                    // and null for strings.
                    if (row[field] != DBNull.Value)
                    {
                        Type convertTo = Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType;
                        // Convert.ChangeType throws if a column value cannot be converted to the
                        // property type, which aborts the whole report.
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
    /// Gets or sets the Date.
    /// </summary>
    public DateTime Datum { get; set; }
    /// <summary>
    /// Gets or sets the subject.
    /// </summary>
    public string Betreff { get; set; }
    /// <summary>
    /// Gets or sets the Name of the Customer.
    /// </summary>
    public string KundeName { get; set; }
    /// <summary>
    /// Gets or sets the address of the Customer.
    /// </summary>
    public string KundeAdresse { get; set; }
    /// <summary>
    /// Gets or sets the city of the Customer.
    /// </summary>
    public string KundeOrt { get; set; }
    /// <summary>
    /// Gets or sets the Country of the Customer.
    /// </summary>
    public string KundeLand { get; set; }
    /// <summary>
    /// Gets or sets the PLZ of the Customer.
    /// </summary>
    public string KundePLZ { get; set; }
    /// <summary>
    /// Gets or sets the Email of the Customer.
    /// </summary>
    public string KundeEmail { get; set; }
    /// <summary>
    /// Gets or sets the Tel of the Customer.
    /// </summary>
    public string KundeTelefon { get; set; }
    /// <summary>
    /// Gets or sets the dunning-status.
    /// </summary>
    public int MahnStatus { get; set; }
    /// <summary>
    /// Gets or sets the outstanding-balance.
    /// </summary>
    public decimal OffeneBetrag { get; set; }
    /// <summary>
    /// Gets or sets the amount of invoice.
    /// </summary>
    public decimal RechnungsBetrag { get; set; }
}
}
