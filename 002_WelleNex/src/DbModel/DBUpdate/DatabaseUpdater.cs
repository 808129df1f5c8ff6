/*
 * Migrates an existing Access (Jet) database, and the settings, report templates and product
 * folders around it, to the current schema and layout. MigrationDatabaseUpdate is the migration
 * entry point. It reads the network flag from the old settings file, backs up and optimizes the
 * source, copies files through CopyFiles, migrates each Mandant through MandantenMigration, and
 * finally calls UpdateDatabase for the main database. StartupDatabaseUpdate calls UpdateDatabase
 * in place with no progress reporting. UpdateDatabase prepares a temp copy for sources before
 * version 13, applies the pre-2011 schema through MigrateToKb2011, and gathers per-version SQL
 * from patch classes it finds by reflection; it then runs that SQL on the target, converts
 * version-12 reminders and settings, and stamps the new version. The static Pfad.Root is
 * reassigned before each copy and update step, so the order of those assignments matters to the
 * calls that follow them.
 */
using WelleNex.Backup;
using WelleNex.Einstellungen;
using WelleNex.ExceptionHandler;
using WelleNex.FileUtility;
using WelleNex.Mahnungen;
using SelsaVan.DBUpdate;
using SelsaVan.DBUpdate.V12;
using combit.ListLabel20;
using combit.ListLabel20.Dom;
using WelleNex._Resources.Languages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using WelleNex.DbModel.TableDescription;
using WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.DBUpdate
{
    using Settings = WelleNex.Einstellungen.Settings;
    using ListLabel = combit.ListLabel20.ListLabel;

    /// <summary>
    /// Has no instance state: every member is static. The state it changes lives outside the class,
    /// in Pfad.Root, Settings.Instance, the database files and the report folders. Calls from two
    /// threads at once would share all of it.
    /// </summary>
    public static class DatabaseUpdater
    {
        /// <summary>
        /// progressInPercent is meant to lie in 0 to 100; callers compute it with CalculateProgress
        /// or by plain percentage. CopyFiles and MandantenMigration invoke the delegate without a
        /// null check, so their callers must pass one. UpdateDatabase and UpdateMahnungenV12 accept
        /// null and then report nothing.
        /// </summary>
        public delegate void ReportProgress(int progressInPercent, String message);

        #region Constants

        /// <summary>
        /// Used by UpdateDatabase and GetDbVersion; {0} is the path of the .mdb file. It differs
        /// from ConnectionStringTemplate only in adding the Jet "Global Partial Bulk Ops" property.
        /// </summary>
        private const string ConnectionString =
            "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Global Partial Bulk Ops=1";

        private const string NonBulkOpsConnectionString =
            "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}";

        /// <summary>
        /// Used by MigrateToKb2011, import_db_images and table_exist. String.Format puts the
        /// database file path in place of {0}.
        /// </summary>
        private const string ConnectionStringTemplate = "Provider=Microsoft.Jet.OLEDB.4.0;" +
                                                               "Data Source={0};" +
                                                               "Persist Security Info=False";

        #endregion

        /// <summary>
        /// Brings a pre-2011 database up to the 2011 layout in place, at the given path;
        /// UpdateDatabase passes the temp copy when there is one. The steps run in a fixed order.
        /// First the DDL and data statements, each in its own try. Next the invoice and offer
        /// counters. Then the .set text files are imported into Employees and Lists, which the
        /// statements have just created. Last, product pictures are copied. The method never throws
        /// to its caller, because both outer blocks hand exceptions to the ExceptionHandler.
        /// </summary>
        private static void MigrateToKb2011(string database)
        {
            // Each helper builds its own connection from the same template. This method's
            // connection is closed before import_db_images opens another one.
            var connectionString = String.Format(ConnectionStringTemplate, database);
            // The .set files are expected in a "list" folder beside the "database" folder.
            // Example: "C:\App\Database\Main.mdb" is lowercased and becomes "c:\app\list". If the
            // path lacks "database\main.mdb", listpath is the lowercased database path itself. The
            // .set paths below then point under a file, and the File.Exists checks skip them.
            var listpath = database.ToLower().Replace("database\\main.mdb", @"list");
            // The .set files are read as ISO-8859-1, so bytes above 127 map one-to-one to Latin-1
            // characters; no other encoding is tried.
            var appEncoding = Encoding.GetEncoding("iso-8859-1");
            var employeePath = Path.Combine(listpath, "Employee.set");
            // OleDb binds "?" placeholders by position. The name given to AddWithValue below is
            // only a label, and the order of the Add calls is what matters.
            const string employeeQueryTemplate = @"INSERT INTO Employees(Nachname)VALUES(?);";

            // A list of pairs rather than a dictionary keeps the insertion order. Each key becomes
            // the Section value of the Lists rows imported from the file it is paired with.
            var fileMap = new List<KeyValuePair<string, string>>();
            fileMap.Add(new KeyValuePair<string, string>("CustomerCountry", Path.Combine(listpath, "CustCountry.set")));
            fileMap.Add(new KeyValuePair<string, string>("CustomerGroup", Path.Combine(listpath, "CustGroup.set")));
            fileMap.Add(new KeyValuePair<string, string>("CustomerSalutation", Path.Combine(listpath, "CustSalutation.set")));
            fileMap.Add(new KeyValuePair<string, string>("ProductCategory", Path.Combine(listpath, "ProdGroup.set")));
            fileMap.Add(new KeyValuePair<string, string>("ProductUnit", Path.Combine(listpath, "ProdUnit.set")));
            // Section and Val are bracketed in the statement. The two parameters are bound in this
            // order: Section first, then Val.
            const string listQueryTemplate = @"INSERT INTO Lists([Section],[Val])VALUES(?,?);";

            // The statements run in list order, each inside its own try with an empty catch. A
            // statement that fails, for example because the column or table already exists from an
            // earlier run, is skipped and the rest still run. This makes the method tolerant of
            // partly migrated databases.
            var listCommands = new List<string>();

            //flesave andern
            listCommands.Add(
                "Alter Table Customers add column Field1 text(255), Field2 text(255), Field3 text(255), Field4 text(255), Field5 text(255)");
            // Adds SubGruppe to invoice detail rows; OffRptDetails gets the same column further
            // down, so both detail tables match.
            listCommands.Add("Alter Table InRptDetails add column SubGruppe text(255)");

            // These ALTERs widen amount, quantity, discount and tax columns to decimal(24,6): up
            // to 24 digits, 6 of them after the point. For example, 1234.567891 fits without
            // rounding.
            listCommands.Add("Alter Table InRptDetails alter column Betrag decimal(24,6)");
            listCommands.Add("Alter Table InRptDetails alter column Menge decimal(24,6)");
            listCommands.Add("Alter Table InRptDetails alter column Summe decimal(24,6)");
            listCommands.Add("Alter Table InRptDetails alter column perRabatt decimal(24,6)");
            listCommands.Add("Alter Table InRptDetails alter column valRabatt decimal(24,6)");
            listCommands.Add("Alter Table InRptDetails alter column ProdMwSt decimal(24,6)");
            listCommands.Add("Alter Table InRptDetails alter column HauptGruppe text(255)");
            listCommands.Add("Alter Table InRptHeads alter column KndRabatt decimal(24,6)");
            listCommands.Add("Alter Table InRptHeads alter column MwSt decimal(24,6)");
            listCommands.Add("Alter Table InRptHeads alter column ExtraConditionsValue decimal(24,6)");
            listCommands.Add("alter table Invoices alter column GesSumNetto decimal(24,6)");
            listCommands.Add("alter table Invoices alter column TotMwst decimal(24,6)");
            listCommands.Add("alter table Invoices alter column GesamtBetrag decimal(24,6)");
            listCommands.Add("alter table Invoices alter column OffeneBetrag decimal(24,6)");
            listCommands.Add("Alter Table Offers alter column GesSumNetto decimal(24,6)");
            listCommands.Add("Alter Table Offers alter column TotMwst decimal(24,6)");
            listCommands.Add("Alter Table Offers alter column GesamtBetrag decimal(24,6)");
            listCommands.Add("Alter Table OffRptDetails add column SubGruppe text(255)");
            listCommands.Add("Alter Table OffRptDetails alter column HauptGruppe text(255)");
            listCommands.Add("Alter Table OffRptDetails alter column Betrag decimal(24,6)");
            listCommands.Add("Alter Table OffRptDetails alter column Menge decimal(24,6)");
            listCommands.Add("Alter Table OffRptDetails alter column Summe decimal(24,6)");
            listCommands.Add("Alter Table OffRptDetails alter column perRabatt decimal(24,6)");
            listCommands.Add("Alter Table OffRptDetails alter column valRabatt decimal(24,6)");
            listCommands.Add("Alter Table OffRptDetails alter column ProdMwSt decimal(24,6)");
            listCommands.Add("alter table OffRptHeads alter column KndRabatt decimal(24,6)");
            listCommands.Add("alter table OffRptHeads alter column MwSt decimal(24,6)");
            listCommands.Add("alter table OffRptHeads alter column ExtraConditionsValue decimal(24,6)");
            listCommands.Add("Alter Table Payments Alter column Betrag decimal(24,6)");
            listCommands.Add("Alter Table Payments Alter column Mahnspesen decimal(24,6)");
            listCommands.Add("Alter Table Payments Alter column Verzugszinsen decimal(24,6)");
            listCommands.Add("alter table PaymentsReminder alter column Mahnspesen decimal(24,6)");
            listCommands.Add("alter table PaymentsReminder alter column Verzugszinsen decimal(24,6)");
            listCommands.Add("alter table Products alter column PurchasePrice decimal(24,6)");
            listCommands.Add("alter table Products alter column SalesPriceMin decimal(24,6)");
            listCommands.Add("alter table Products alter column SalesPrice decimal(24,6)");
            listCommands.Add("alter table Products alter column SalesPriceMax decimal(24,6)");
            listCommands.Add("alter table Products alter column Discount decimal(24,6)");
            listCommands.Add("alter table Products alter column VAT decimal(24,6)");
            listCommands.Add("alter table Products alter column StockMin decimal(24,6)");
            listCommands.Add("alter table Products alter column StockTot decimal(24,6)");
            listCommands.Add("alter table Products alter column StockMax decimal(24,6)");
            // Products gets the same five free text columns as Customers above. The whole
            // multi-column ADD is one statement, so if any of the five columns already exists,
            // none of them is added.
            listCommands.Add("Alter Table Products add column Field1 text(255), Field2 text(255), Field3 text(255), Field4 text(255), Field5 text(255)");

            //flesave andern ende
            listCommands.Add("Create Table DokumentAuftrag (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,Status text(50), Betreff text(255),Referenz text(255),Datum DATETIME DEFAULT NOW() NOT NULL, Leistungszeitraum text(255), ZeigeLogo smallint DEFAULT 0,Waehrung text(5),ZeigeSumme smallint DEFAULT 1,KundeID long, Anrede text(255), KundenName text(255), Kontaktperson text(255), Adresse text(255), Plz text(255), Ort text(255), Land text(255), UID text(255), MwStAktiv smallint DEFAULT 1, RabattProzent decimal(24,6), SummeNetto decimal(24,6), SummeMwst decimal(24,6), SummeBrutto decimal(24,6),Vortext memo, ExtraText memo, Zahlungsbedingung memo, Schlusstext memo, Bearbeiter text(255), LieferAdresse text(255))");
            // Each document kind (Auftrag, Gutschrift, Lieferschein) gets a head table and a
            // product table. The product rows point to their head through AuftragID, GutschriftID
            // or LieferscheinID, and SortID orders the positions within one document.
            listCommands.Add("Create Table DokumentAuftragProdukte (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,AuftragID long, ProdID long, Artikelname text(255), Beschreibung memo, EinzelpreisNetto decimal(24,6), Einheit text(255), Menge decimal(24,6), RabattProzent decimal(24,6), RabattWert decimal(24,6), MwStProzent decimal(24,6), MwStWert decimal(24,6), SummeNetto decimal(24,6), SummeBrutto decimal(24,6), HauptGruppe text(255), SubGruppe text(255), SortID smallint default 0, Positionsnummer text(50))");
            listCommands.Add("Create Table DokumentGutschrift (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,Status text(50), Betreff text(255),Referenz text(255),Datum DATETIME DEFAULT NOW() NOT NULL, Leistungszeitraum text(255), ZeigeLogo smallint DEFAULT 0,Waehrung text(5),ZeigeSumme smallint DEFAULT 1,KundeID long, Anrede text(255), KundenName text(255), Kontaktperson text(255), Adresse text(255), Plz text(255), Ort text(255), Land text(255), UID text(255), MwStAktiv smallint DEFAULT 1, RabattProzent decimal(24,6), SummeNetto decimal(24,6), SummeMwst decimal(24,6), SummeBrutto decimal(24,6),Vortext memo, ExtraText memo, Zahlungsbedingung memo, Schlusstext memo, Bearbeiter text(255), LieferAdresse text(255))");
            listCommands.Add("Create Table DokumentGutschriftProdukte (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,GutschriftID long, ProdID long, Artikelname text(255), Beschreibung memo, EinzelpreisNetto decimal(24,6), Einheit text(255), Menge decimal(24,6), RabattProzent decimal(24,6), RabattWert decimal(24,6), MwStProzent decimal(24,6), MwStWert decimal(24,6), SummeNetto decimal(24,6), SummeBrutto decimal(24,6), HauptGruppe text(255), SubGruppe text(255), SortID smallint default 0, Positionsnummer text(50))");

            // The Lieferschein pair repeats the Auftrag column set exactly, so code that handles
            // one document kind can read the others' rows the same way.
            listCommands.Add("Create Table DokumentLieferschein (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,Status text(50), Betreff text(255),Referenz text(255),Datum DATETIME DEFAULT NOW() NOT NULL, Leistungszeitraum text(255), ZeigeLogo smallint DEFAULT 0,Waehrung text(5),ZeigeSumme smallint DEFAULT 1,KundeID long, Anrede text(255), KundenName text(255), Kontaktperson text(255), Adresse text(255), Plz text(255), Ort text(255), Land text(255), UID text(255), MwStAktiv smallint DEFAULT 1, RabattProzent decimal(24,6), SummeNetto decimal(24,6), SummeMwst decimal(24,6), SummeBrutto decimal(24,6),Vortext memo, ExtraText memo, Zahlungsbedingung memo, Schlusstext memo, Bearbeiter text(255), LieferAdresse text(255))");
            listCommands.Add("Create Table DokumentLieferscheinProdukte (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,LieferscheinID long, ProdID long, Artikelname text(255), Beschreibung memo, EinzelpreisNetto decimal(24,6), Einheit text(255), Menge decimal(24,6), RabattProzent decimal(24,6), RabattWert decimal(24,6), MwStProzent decimal(24,6), MwStWert decimal(24,6), SummeNetto decimal(24,6), SummeBrutto decimal(24,6), HauptGruppe text(255), SubGruppe text(255), SortID smallint default 0, Positionsnummer text(50))");
            // Lists receives the imported .set entries below. This CREATE sits in listCommands,
            // which run before the import loops, so the table exists by the time rows are
            // inserted.
            listCommands.Add("Create Table Lists (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,[Section] text(255),[Val] text(255),SortIndex text(50))");

            // NULL PicID and TypID values are set to 0. This lets the later code compare them as
            // numbers without DBNull checks.
            listCommands.Add("Update Products set PicID=0 where PicID is NULL");
            listCommands.Add("Update Customers set TypID=0 where TypID is NULL");
            // This runs after the NULL-to-0 update, so customers without a Firma end with TypID 1
            // even if their TypID was NULL before. If the two lines swapped, those rows would be
            // reset to 0.
            listCommands.Add("Update Customers set TypID=1 where Firma is NULL or Firma=''");
            listCommands.Add("Update Customers set PicID=0 where PicID is NULL");
            // These seed the subject prefix and start number for the three new document kinds.
            // They are plain INSERTs with no existence check, and whether a repeated run fails
            // depends on the table's keys.
            listCommands.Add("Insert Into Settings ([Section],[Key],[Val]) values ('Document','OrderSubject','Auftragsbestätigung 2010-');");
            listCommands.Add("Insert Into Settings ([Section],[Key],[Val]) values ('Document','StartOrderNr','1');");
            listCommands.Add("Insert Into Settings ([Section],[Key],[Val]) values ('Document','CreditNoteSubject','Gutschrift 2010-');");
            listCommands.Add("Insert Into Settings ([Section],[Key],[Val]) values ('Document','StartCreditNoteNr','1');");
            listCommands.Add("Insert Into Settings ([Section],[Key],[Val]) values ('Document','DeliveryNoteSubject','Lieferschein 2010-');");
            listCommands.Add("Insert Into Settings ([Section],[Key],[Val]) values ('Document','StartDeliveryNoteNr','1');");

            // Abstand becomes smallint. If existing values do not fit, the statement fails, and
            // the empty catch below skips it.
            listCommands.Add("ALTER Table InRepetitions ALTER column Abstand smallint");

            // The check sees the database before this migration: the CREATE TABLE for
            // DokumentAuftrag is only queued in listCommands, not yet run. A missing table
            // therefore marks a first run, and the two divisions are queued only then, so the
            // amounts are never divided twice.
            if (!table_exist(database, "DokumentAuftrag"))
            {
                // For invoices with Typ '1', Betrag is divided by 1 plus the tax rate. Example:
                // Betrag 120 with ProdMwSt 20 gives 120 / 1.2 = 100. The subquery limits the
                // change to detail rows whose invoice has a matching InRptHeads row.
                listCommands.Add("update inrptDetails set betrag = betrag / ( 1 + prodmwst/100) where InRptDetails.ID IN (SELECT InRptDetails.ID FROM InRptDetails INNER JOIN (Invoices INNER JOIN InRptHeads ON Invoices.ID = InRptHeads.ReID) ON InRptDetails.ReID = Invoices.ID WHERE (((Invoices.Typ)='1')))");
                // Summe is converted by the same rule and the same row filter as Betrag above.
                // Example: Summe 240 at ProdMwSt 20 becomes 200.
                listCommands.Add("update inrptDetails set summe =  summe / ( 1 + prodmwst/100) where InRptDetails.ID IN (SELECT InRptDetails.ID FROM InRptDetails INNER JOIN (Invoices INNER JOIN InRptHeads ON Invoices.ID = InRptHeads.ReID) ON InRptDetails.ReID = Invoices.ID WHERE (((Invoices.Typ)='1')))");
            }

            // Must run before the Employee.set import below, which inserts into Employees. It
            // does, because all listCommands run first.
            listCommands.Add("Create Table Employees(ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,[Nachname] text(255),[Vorname] text(255),[Titel] text(255),[Position] text(255),[Straße] text(255),[PLZ] text(255),[Ort] text(255),[Land] text(255),[OfficeTelefon] text(255),[OfficeFax] text(255),[OfficeEmail] text(255),[PrivatTelefon1] text(255),[PrivatTelefon2] text(255),[PrivatEmail] text(255),[Gruppe] text(255),[Username] text(255),[Bemerkungen] memo)");

            // Drops the Templates and Reports tables. If a table is already gone, the statement
            // fails and is skipped like the others.
            listCommands.Add("DROP TABLE  Templates;");
            listCommands.Add("DROP TABLE  Reports;");

            // Both report text tables gain an ExtraText memo column. The ExtraText memo columns of
            // the new Dokument tables above match it.
            listCommands.Add("Alter Table InRptTexts add column [ExtraText] memo;");
            listCommands.Add("Alter Table OffRptTexts add column [ExtraText] memo;");
            // Normalizes one spelling of the Zeit unit to "Monate", so later code only has to
            // recognize a single value.
            listCommands.Add("update InRepetitions set Zeit ='Monate' where Zeit ='Monaten'");

            #region Re-format Wiederkehrend 'Für wie lange'

            // These three statements swap the values 0 and 1, using 5 as a temporary value. A row
            // at 0 goes to 5, is untouched by the second line, and ends at 1. A row at 1 is
            // untouched by the first line, becomes 0, and stays 0. A row already at 5 before the
            // swap also ends at 1.
            listCommands.Add("update inrepetitions set bisgesamt=5 where bisgesamt=0");
            listCommands.Add("update inrepetitions set bisgesamt=0 where bisgesamt=1");
            listCommands.Add("update inrepetitions set bisgesamt=1 where bisgesamt=5");

            #endregion

            // Each pair holds a SELECT that computes a new counter value (Key) and an UPDATE
            // format string whose {0} receives it (Value). The pairs run after listCommands, on
            // the same connection.
            var updateCommands = new List<KeyValuePair<string, string>>();
            // The new StartInvoiceNr is the stored start value plus one more than the highest
            // invoice ReNr. Example: a start of 1 and a highest ReNr of 250 give 1 + 251 = 252.
            updateCommands.Add(new KeyValuePair<string, string>
                              ("SELECT SUM([Val]+ (SELECT max([ReNr])+1 FROM Invoices)) FROM Settings WHERE [Section]='Document' AND [Key]='StartInvoiceNr'",
                               "UPDATE Settings SET [Val]={0} WHERE [Section]='Document' AND [Key]='StartInvoiceNr'"));

            // The same rule applies to offers, using KVNr from Offers. Example: a start of 1 and a
            // highest KVNr of 40 give 42.
            updateCommands.Add(new KeyValuePair<string, string>
                              ("SELECT SUM([Val]+ (SELECT max([KVNr])+1 FROM Offers)) FROM Settings WHERE [Section]='Document' AND [Key]='StartOfferNr'",
                               "UPDATE Settings SET [Val]={0} WHERE [Section]='Document' AND [Key]='StartOfferNr'"));

            // Declared outside the try so the finally can close it, even when the constructor or
            // Open throws and conn may still be null.
            OleDbConnection conn = null;
            try
            {
                // One connection and one command object serve every statement, update and import
                // below. Parameters and CommandText are reset before each use.
                conn = new OleDbConnection(connectionString);
                conn.Open();
                var cmd = new OleDbCommand();
                cmd.Connection = conn;
                // Failures are swallowed one statement at a time, so the order of the list is the
                // only thing that decides dependencies, for example that a table is created before
                // it is altered.
                foreach (var listcmd in listCommands)
                {
                    try
                    {
                        cmd.CommandText = listcmd;
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception) { }
                }

                // Each counter update fills a fresh DataTable and reads the first cell of the
                // first row. Any failure, such as an empty result or a missing table, skips only
                // that pair.
                foreach (var updatecmd in updateCommands)
                {
                    try
                    {
                        var tbl = new DataTable();
                        var da = new OleDbDataAdapter(updatecmd.Key, conn);
                        da.Fill(tbl);
                        // Convert.ToInt32 runs before DbNullInt32, so the value passed on is
                        // already an int. A NULL result, for example when Invoices has no rows,
                        // makes Convert.ToInt32 throw, and the catch leaves that setting
                        // unchanged.
                        var num = DbNullInt32(Convert.ToInt32(tbl.Rows[0].ItemArray[0]));
                        // The number is placed into the UPDATE text by String.Format, not by a
                        // parameter. It is an int, so only digits and a possible minus sign reach
                        // the SQL.
                        cmd.CommandText = String.Format(updatecmd.Value, num);
                        cmd.ExecuteNonQuery();

                    }
                    catch
                    {
                    }
                }

                // The employee import is optional. Without Employee.set the Employees table stays
                // empty, apart from any rows it already had.
                if (File.Exists(employeePath))
                {
                    using (StreamReader sr = new StreamReader(employeePath, appEncoding))
                    {
                        string line;
                        // Each line becomes one Employees row, with '|' characters removed and
                        // whitespace trimmed. A failing insert skips only its own line.
                        while ((line = sr.ReadLine()) != null)
                        {
                            try
                            {
                                // The command still carries the last CommandText from the loops
                                // above. It is reassigned for every line because the Lists import
                                // below reuses the same command with another text.
                                cmd.CommandText = employeeQueryTemplate;
                                // Clearing is required on the shared command. Without it, each
                                // line would add one more parameter, and the second insert would
                                // fail with more values than placeholders.
                                cmd.Parameters.Clear();
                                cmd.Parameters.AddWithValue("@Nachname", line.Replace("|", "").Trim());
                                cmd.ExecuteNonQuery();
                            }
                            catch { }
                        }
                        sr.Close();
                    }
                }
                // Files that do not exist are skipped one by one, so any subset of the five .set
                // files can be present.
                foreach (var f in fileMap)
                {
                    if (File.Exists(f.Value))
                    {
                        using (StreamReader sr = new StreamReader(f.Value, appEncoding))
                        {
                            string line;
                            // Each line of a mapped .set file becomes one Lists row whose
                            // Section is the key from fileMap. As with employees, a failing
                            // insert skips only its own line.
                            while ((line = sr.ReadLine()) != null)
                            {
                                try
                                {
                                    // The Section parameter is added first because the statement's
                                    // first "?" is [Section]. Reversing the two Add calls would
                                    // swap the columns.
                                    cmd.CommandText = listQueryTemplate;
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.AddWithValue("@Section", f.Key);
                                    cmd.Parameters.AddWithValue("@Val", line.Replace("|", "").Trim());
                                    cmd.ExecuteNonQuery();
                                }
                                catch { }
                            }
                            sr.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached for failures outside the per-statement catches, such as opening the
                // connection. The finally still closes the connection. Unless the handler throws,
                // the image import below is still attempted.
                ExceptionHandler.Handler.HandleException("Exception on KingBill.BussinessLayer.DbUpgrade.PreviousUpgrade.Migrate(string)", ex, false);
            }
            finally
            {
                if (conn != null) conn.Close();
            }

            try
            {
                // The image import has its own try. A failure there is reported separately and
                // does not undo the database changes above.
                import_db_images(database);
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handler.HandleException("Exception on KingBill.BussinessLayer.DbUpgrade.PreviousUpgrade.Migrate(string)", ex, false);
            }
        }

        /// <summary>
        /// Converts a DB value to int. DBNull gives 0. Any other value goes through ToString and
        /// Int32.TryParse, and TryParse leaves 0 when parsing fails. Examples: 12 gives 12, "abc"
        /// gives 0, "12.5" gives 0. A plain null, which is not DBNull, throws on value.ToString().
        /// </summary>
        private static int DbNullInt32(Object value)
        {
            int result = 0;

            // DBNull.Value is a singleton, so the reference comparison is enough to detect
            // database NULL.
            if (DBNull.Value == value)
                return result;

            Int32.TryParse(value.ToString(), out result);

            return result;
        }

        /// <summary>
        /// Copies every product's picture file to "&lt;Artikelbilder folder&gt;\&lt;ID&gt;.jpg".
        /// The product list is read first and the connection closed, and only then are the files
        /// copied. The output always gets the .jpg extension, whatever the source file's format.
        /// </summary>
        private static void import_db_images(String database)
        {
            // A missing database file throws here. In MigrateToKb2011 that exception is caught and
            // passed to the ExceptionHandler.
            if (!File.Exists(database))
                throw new FileNotFoundException("Die Datenbank wurde nicht gefunden", database);
            var connectionString = String.Format(ConnectionStringTemplate, database);
            // Only ID and PicturePath are needed. The whole products table is loaded into memory
            // before any copying starts.
            const string query = @"select ID,PicturePath from products";
            OleDbConnection oAccessConnection = null;
            DataTable productTable;
            try
            {
                // Errors from Open or Fill are not caught here. They propagate after the finally
                // has closed the connection, and productTable is then never used.
                oAccessConnection = new OleDbConnection(connectionString);
                oAccessConnection.Open();
                using (var da = new OleDbDataAdapter(query, oAccessConnection))
                {
                    productTable = new DataTable();
                    // Fill loads every product row at once. The database connection is no longer
                    // needed after this line.
                    da.Fill(productTable);
                    da.Dispose();
                }
            }
            finally
            {
                // Errors while closing are ignored, so they cannot replace an exception already on
                // its way out of the try.
                try
                {
                    if (oAccessConnection != null)
                    {
                        oAccessConnection.Close();
                        oAccessConnection.Dispose();
                    }
                }
                catch
                {
                }
            }

            // One product's failure never stops the loop. Missing files are skipped, and copy
            // errors are swallowed per row.
            foreach (DataRow row in productTable.Rows)
            {
                // A DBNull ID becomes 0, so such a product's picture would be written as "0.jpg".
                var id = DbNullInt32(row["ID"]);
                // Stored paths may carry NUL padding. Trim('\0') removes it at both ends, so
                // "C:\pic.jpg\0\0" becomes "C:\pic.jpg" and File.Exists can find the file.
                var path = DbNullStr(row["PicturePath"]).Trim('\0');
                // Example: product ID 42 gives "<Artikelbilder folder>\42.jpg". The ID is
                // formatted with CultureBindingHelper.CurrentCulture.
                var outputpath = String.Format("{0}.jpg", Path.Combine(Paths.ArtikelbilderOrdner.AbsoluterPfad, id.ToString(CultureBindingHelper.CurrentCulture)));
                // Existing targets are left alone, so running the import again never overwrites
                // pictures. A missing or empty source path is skipped.
                if (!File.Exists(outputpath) && File.Exists(path))
                {
                    try
                    {
                        // overwrite is false, so a target that appears between the check and the
                        // copy makes File.Copy throw. The empty catch then skips that product.
                        File.Copy(path, outputpath, false);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Erstellt einen String der auch DBNull als "" zurück gibt ohne Exception
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static String DbNullStr(Object value)
        {
            // Works with the same singleton comparison as DbNullInt32. A plain null, which is not
            // DBNull, throws on ToString().
            return value == DBNull.Value ? "" : value.ToString();
        }

        /// <summary>
        /// Checks whether table exists. Executes a query to get the first row and interprets exception thrown as non-existance of the table
        /// </summary>
        /// <param name="database"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        private static bool table_exist(String database, String table)
        {
            // Any failure means "does not exist": a missing table, a missing file, a locked
            // database or a bad name. The table name is put into the SQL text as given.
            var connectionString = String.Format(ConnectionStringTemplate, database);
            OleDbConnection oAccessConnection = null;
            try
            {
                oAccessConnection = new OleDbConnection(connectionString);
                oAccessConnection.Open();
                // "top 1" keeps the probe cheap: at most one row is read just to see whether the
                // query succeeds.
                var query = String.Format("select top 1 * from {0}", table);
                var da = new OleDbDataAdapter(query, oAccessConnection);
                var tbl = new DataTable();
                da.Fill(tbl);
                tbl.Dispose();
                da.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Close errors are swallowed so that the true or false already chosen in try or
                // catch is the value returned.
                try
                {
                    if (oAccessConnection != null)
                    {
                        oAccessConnection.Close();
                        oAccessConnection.Dispose();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Updates the database in place (old and new path are the same) with no progress
        /// reporting. An error is logged and returns false.
        /// </summary>
        public static bool StartupDatabaseUpdate(string path, int currentVersion)
        {
            try
            {
                // Updates in place with progress range 0 to 0 and replaceDatabase true.
                // currentVersion is used instead of reading the version from the file. before2011
                // and before2013 stay false, so no temp copy is made. Source and target are then
                // the same file, and the source connection stays closed.
                UpdateDatabase(path, path, null, 0, 0, true, currentVersion);
                return true;
            }
            catch (Exception e)
            {
                // Logs the full exception text, including the inner exceptions, and reports only
                // false to the caller.
                Logger.Error(e.ToString());
                return false;
            }
        }


        /// <summary>
        /// Copies all files needed for kingbill when we finished migrating the database
        /// </summary>
        /// <param name="oldRoot"></param>
        /// <param name="networkInUse"></param>
        /// <param name="reportProgress"></param>
        /// <param name="mandantenPath"></param>
        /// <param name="before2014"></param>
        /// <param name="before2015"></param>
        private static void CopyFiles(string oldRoot, bool networkInUse, ReportProgress reportProgress, string mandantenPath, bool before2014, bool before2015)
        {
            // Progress is reported as fixed steps: 0, 10, 20, 30, 40 and 100. The last copy
            // therefore runs after 100 is already shown.
            reportProgress(0, Strings.KopiereSettingsdatei);

            // The settings file is copied first. The network branch below reads its settings
            // again, but from the old location under mandantenPath or oldRoot.
            MigrationCopy(Paths.SettingsDatei, oldRoot, networkInUse, mandantenPath);

            // Template handling follows. Which branch runs depends on networkInUse, mandantenPath,
            // before2014 and before2015.
            reportProgress(10, Strings.KopiereDruckvorlage);

            // Outside network mode, an existing in-use folder is deleted and recreated, so it
            // starts empty before templates are copied into it. In network mode its content is
            // kept.
            if (Paths.ReportsInUseOrdner.Exists())
            {
                if (!networkInUse)
                {
                    Paths.ReportsInUseOrdner.Delete();
                    Paths.ReportsInUseOrdner.Create();
                }
            }
            // A client company in network mode starts without an in-use folder, which the main
            // template is moved into and the template passes below read.
            Paths.ReportsInUseOrdner.Create();

            // kingbillFolder is the application root, the source of the template folders copied
            // into a network or Mandant location below.
            var kingbillFolder = Pfad.AppRoot;
            // Runs for network mode or for a Mandant target. Templates go from the application
            // root to lokalroot.
            if (networkInUse || mandantenPath != null)
            {

                // Outside network mode the target root is the Mandant folder passed in. In network
                // mode it is replaced by the network path read below.
                string lokalroot = mandantenPath;
                if (networkInUse)
                {
                    // In network mode, the target root is NETWORK/PATH from the old settings file.
                    // That file is read under mandantenPath if one is given, otherwise under
                    // oldRoot.
                    var settingsreader = new IniReader(Paths.SettingsDatei.GetPathWithAnotherRoot(mandantenPath ?? oldRoot));
                    lokalroot = settingsreader.GetSetting("NETWORK", "PATH");

                }

                //kopieren alle vor 2014 angelegten reports-inuse dateien in den lokalen inuse ordner
                if (before2014)
                    DirectoryCopy.Copy(Paths.ReportsInUseOrdner.GetPathWithAnotherRoot(kingbillFolder), Paths.ReportsInUseOrdner.GetPathWithAnotherRoot(lokalroot), true, true);

                // This copy runs on every pass through the network or Mandant branch. Only its
                // last argument depends on before2014.
                DirectoryCopy.Copy(Paths.ReportsOrdnerLokal.GetPathWithAnotherRoot(kingbillFolder), Paths.ReportsOrdnerLokal.GetPathWithAnotherRoot(lokalroot), false, before2014);
            }

            // Outside network mode, for 2014 or later, the templates the old installation used
            // come straight from its in-use folder.
            if (!networkInUse && !before2014)
            {
                DirectoryCopy.Copy(Paths.ReportsInUseOrdner.GetPathWithAnotherRoot(oldRoot), Paths.ReportsInUseOrdner.AbsoluterPfad, true, true);
            }


            // Installations from before 2014 have a single main template. It is copied under a new
            // name and then moved into the in-use folder.
            if (before2014)
            {
                try
                {
                    // In network mode the user name is appended. Example: for user "user1" the
                    // name is "Druckvorlage13-user1.lst", otherwise "Druckvorlage13.lst".
                    // UpdateDatabase later looks for exactly these two names.
                    var name13 = "Druckvorlage13";

                    if (networkInUse)

                        name13 = name13 + "-" + Environment.UserName;

                    name13 = name13 + ".lst";
                    // With druckvorlage13Handle true in network mode, MigrationCopy puts the file
                    // into the network reports folder under name13. That is the folder the move
                    // below reads from.
                    MigrationCopy(Paths.MainReportDatei, oldRoot, networkInUse, mandantenPath, name13, true);
                    // File.Move throws if the target exists, so an earlier copy in the in-use
                    // folder is deleted first.
                    if (File.Exists(Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfad, name13)))
                        File.Delete(Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfad, name13));

                    // Every failure in this block, including a missing source for the move, is
                    // only logged as a warning. The remaining copies still run.
                    File.Move(Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, name13), Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfad, name13));
                }
                catch (Exception e)
                {
                    Logger.Warning("Couldnt open old MainReport file: " + e.StackTrace);
                }

            }
            else
            {
                // For 2014 or later, the database folder is copied only outside network mode. In
                // network mode the shared database stays where it is.
                try
                {
                    //raue copy in der lokalen datenbankversion aber nua ohne netzwerk
                    if (!networkInUse)
                    {
                        MigrationCopy(Paths.DatabaseOrdner, oldRoot, false, mandantenPath);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Couldnt open old MainReport file: " + e.StackTrace);
                }
            }

            // Everything below, up to the product copy, patches the templates now in the in-use
            // folder.
            reportProgress(20, Strings.UPDATE_DRUCKVORLAGE);
            // Four passes run over the in-use folder, and each one lists it again. The first
            // patches the discount line through the List & Label DOM. The second adds the reminder
            // layer and objects to Druckvorlage13 files. The third rewrites formulas as plain
            // text. The fourth clears the [UsedIdentifiers] section.
            if (before2015)
            {
                //macht die skontiposition im bezahlt bloack sichtbar wenn was im skonto feld steht
                //skonto steh im subitems feld und es werdn alle subitems-elemente in table3 #positionen aufa vahandns
                foreach (var file in new DirectoryInfo(Paths.ReportsInUseOrdner.AbsoluterPfad).GetFiles())
                {
                    // Each .lst file gets its own ListLabel engine and project. They are disposed
                    // in the finally, even when patching fails.
                    if (Path.GetExtension(file.Name) == ".lst")
                    {
                        var ll = new ListLabel() { LicensingInfo = "YOUR_LICENSING_INFO" };
                        var proj = new ProjectList(ll);
                        try
                        {
                            proj.Open(file.FullName, LlDomFileMode.Open, LlDomAccessMode.ReadWrite, true);
                            // Every report container is visited. A matching table anywhere in the
                            // project is patched, not only the first one.
                            for (var i = 0; i < proj.Objects.Count; ++i)
                            {
                                var sub = proj.Objects[i];
                                if (sub is ObjectReportContainer)
                                {
                                    foreach (var sitem in ((ObjectReportContainer)sub).SubItems)
                                    {
                                        // Tables with TableId "Positionen" get the discount text
                                        // in their payment-terms footer field.
                                        if (sitem is SubItemTable && ((SubItemTable)sitem).TableId == "Positionen")
                                        {
                                            GenerateLLSkonto((SubItemTable)sitem);
                                        }
                                    }

                                    // The container named Artikelliste is also patched through its
                                    // first subitem. GenerateLLSkonto's new field still contains
                                    // "Zahlungsbedingung", so patching the same table twice gives
                                    // the same result.
                                    if (((ObjectReportContainer)sub).Name == "Artikelliste")
                                    {
                                        // Only a table as the first subitem of Artikelliste gets
                                        // the discount line; a chart or crosstab is left as it is.
                                        var sitem = ((ObjectReportContainer)sub).SubItems[0] as SubItemTable;
                                        if (sitem != null)
                                            GenerateLLSkonto(sitem);
                                    }

                                }
                            }


                            // Saved only if the whole walk succeeded. An exception skips the Save,
                            // and the file on disk keeps its old content.
                            proj.Save();
                            proj.Close();

                            Logger.Information("Skonto in Druckvorlagen migriert");
                        }
                        catch (Exception e)
                        {
                            Logger.Error("Skonto konnte in den Druckvorlagen nicht migriert werden: " + e.StackTrace);
                        }
                        finally
                        {
                            // Releases the file and the engine also when patching threw.
                            proj.Dispose();
                            // The engine is disposed after the project that was created with it.
                            ll.Dispose();
                        }
                    }
                }

                //macht die menühaftvang für mahnrechnungen ned grouß wenns a olte mit der vorlage seids
                foreach (var file in new DirectoryInfo(Paths.ReportsInUseOrdner.AbsoluterPfad).GetFiles())
                {
                    // Only files whose name contains "Druckvorlage13" and ends in .lst are
                    // changed. All other files are skipped before any project is opened.
                    try
                    {
                        //13er druckvorlage und egal welche user händisch gezeichnete ändern werden eingehaucht
                        if (!file.Name.Contains("Druckvorlage13") || Path.GetExtension(file.Name) != ".lst")
                            continue;

                        var proj = new ProjectList(new ListLabel() { LicensingInfo = "YOUR_LICENSING_INFO" });
                        proj.Open(file.FullName, LlDomFileMode.Open, LlDomAccessMode.ReadWrite, true);
                        // The "Mahnung" layer marks a file as already migrated. If it is present,
                        // nothing is added, and the file is still saved.
                        var layer = proj.Layers["Mahnung"];
                        if (layer == null)
                        {
                            // Stale objects named Mahnbetreff and Mahnung are removed first. This
                            // lets create_reminder_subject and create_reminder_table pass their
                            // "already exists" checks and build fresh objects on the new layer.
                            var objnewtext = proj.Objects["Mahnbetreff"];
                            if (objnewtext != null)
                                proj.Objects.Remove(objnewtext);

                            var objmain = proj.Objects["Mahnung"];
                            if (objmain != null)
                                proj.Objects.Remove(objmain);
                            int newinternalid;
                            // The layer is created inside proj.Layers. It is hidden by default
                            // ("0"), has the condition DokumentTyp.Mahnung and the colour
                            // "255,0,0". If its LayerId does not parse, newinternalid stays 0, and
                            // the helpers still assign it because 0 is above -1.
                            Int32.TryParse(new Layer(proj.Layers) { Name = "Mahnung", Visible = "0", Condition = "DokumentTyp.Mahnung", Color = "255,0,0" }.LayerId, out newinternalid);
                            // The subject is created before the table. Both helpers also hide the
                            // ordinary invoice objects when the document is a reminder.
                            create_reminder_subject(proj, newinternalid);
                            create_reminder_table(proj, newinternalid);
                        }

                        // Saved whether or not the layer was added, so an unchanged project is
                        // written back as it is.
                        proj.Save();
                        proj.Close();
                    }
                    catch (Exception e)
                    {
                        // A failure here also shows a blocking message box, so migration pauses
                        // until the user closes it.
                        MessageBox.Show(e.ToString());
                        Logger.Error("Mahnung konnte in die DV13 nicht migriert werden: " + e.StackTrace);
                    }
                }

                //wos fa Probleme bei Alternativpositionen in der DV13
                foreach (var file in new DirectoryInfo(Paths.ReportsInUseOrdner.AbsoluterPfad).GetFiles())
                {
                    // Plain text replacement, read and written as ISO-8859-1 like the .set files.
                    // No replacement text contains its own search text, so running this pass again
                    // changes nothing.
                    try
                    {
                        //13er druckvorlage und egal welche user händisch gezeichnete ändern werden eingehaucht
                        if (file.Name.Contains("Druckvorlage13") && Path.GetExtension(file.Name) == ".lst")
                        {
                            var filetext = File.ReadAllText(file.FullName, Encoding.GetEncoding("iso-8859-1"));
                            // Sum fields become Cond(IsAlternativposition,0,Summe), so an
                            // alternative position adds 0 to the totals.
                            filetext = filetext.Replace(";F;Summe", ";F;Cond(IsAlternativposition,0,Summe)");
                            // The carry-over condition moves to the new variable names. It uses
                            // LocVal instead of val with StrSubst$, and "not
                            // DokumentTyp.Lieferschein" instead of comparing with False.
                            filetext = filetext.Replace("not @Übertrag = 0 AND valTotalPrice<>\"\" AND DokumentTyp.Lieferschein=False AND Cond(@Übertrag = val(StrSubst$(valSum,\".\"))-val(StrSubst$(valRabatt,\".\"))-val(StrSubst$(valAbschlag,\".\"))-val(StrSubst$(valVersandkosten,\".\")),false,Cond(@Übertrag = val(StrSubst$(valTotalPrice,\".\"))-val(StrSubst$(valRabatt,\".\"))-val(StrSubst$(valAbschlag,\".\"))-val(StrSubst$(valVersandkosten,\".\")),false,true))", "not @Übertrag = 0 AND BruttoSumme<>\"\" AND not DokumentTyp.Lieferschein AND Cond(@Übertrag = LocVal(NettoSumme)-LocVal(RabattWert)-LocVal(AbschlagWert)-LocVal(VersandkostenWert),false,Cond(@Übertrag = LocVal(BruttoSumme)-LocVal(RabattWert)-LocVal(AbschlagWert)-LocVal(VersandkostenWert),false,true))");
                            // The User1 definition of the discounted unit price is removed
                            // completely, by replacing it with an empty string.
                            filetext = filetext.Replace("User1=@EP_Rabatt;Fstr$(val(StrSubst$(Price,\".\")) - val(StrSubst$(Price,\".\"))/100*val(Discount),\"-##,###,##&.##\")", "");
                            // The subject expression built from two variables is replaced by the
                            // single Betreff variable.
                            filetext = filetext.Replace("BetreffText + BetreffNummer", "Betreff");
                            File.WriteAllText(file.FullName, filetext, Encoding.GetEncoding("iso-8859-1"));
                        }
                        // Logged for every file in the folder, including those the condition
                        // skipped.
                        Logger.Information("Alternativpositionen in DV13 migriert");
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Alternativpositionen konnte in die DB13 nicht migriert werden: " + e.StackTrace);
                    }
                }

                // Applies to every .lst file, not only Druckvorlage13. Files without a
                // [UsedIdentifiers] header are skipped.
                foreach (var file in new DirectoryInfo(Paths.ReportsInUseOrdner.AbsoluterPfad).GetFiles())
                {
                    if (Path.GetExtension(file.Name) == ".lst")
                    {
                        try
                        {

                            // The header itself stays in the file. Only the text between it and
                            // the next "[" is removed.
                            var usedidpath = "[UsedIdentifiers]";
                            var filetext = File.ReadAllText(file.FullName, Encoding.GetEncoding("iso-8859-1"));
                            // Example: the header at index 10 has length 17, so its content starts
                            // at 27. If the next "[" is at 40, Remove(27, 13) deletes the entries,
                            // and the following section header is kept.
                            var starteintrag = filetext.IndexOf(usedidpath);
                            if (starteintrag == -1)
                                continue;
                            var endeintrag = filetext.IndexOf("[", starteintrag + usedidpath.Length);
                            // With no later section, the end is the last index. The last character
                            // of the file is then kept and everything before it, after the header,
                            // is removed.
                            if (endeintrag == -1)
                                endeintrag = filetext.Length - 1;

                            starteintrag = starteintrag + usedidpath.Length;
                            filetext = filetext.Remove(starteintrag, endeintrag - starteintrag);

                            File.WriteAllText(file.FullName, filetext, Encoding.GetEncoding("iso-8859-1"));

                        }
                        catch (Exception e)
                        {
                            Logger.Error("Alternativpositionen konnte in die DB13 nicht migriert werden: " + e.StackTrace);
                        }
                    }

                }


            }

            // These three folders are copied in every mode. MigrationCopy decides per folder
            // whether network mode skips it.
            reportProgress(30, Strings.KopiereProdukteOrdner);
            MigrationCopy(Paths.ArtikelOrdner, oldRoot, networkInUse, mandantenPath);

            reportProgress(40, Strings.KopiereArtikelBilder);
            MigrationCopy(Paths.ArtikelbilderOrdner, oldRoot, networkInUse, mandantenPath);

            reportProgress(100, Strings.KOPIERE_AUSGABEN);
            MigrationCopy(Paths.EingangsrechnungenOrdner, oldRoot, networkInUse, mandantenPath);
        }

        /// <summary>
        /// In every footer line, each RTF field whose content contains "Zahlungsbedingung" is
        /// replaced at the same index by a new RTF field. The new field keeps the old condition,
        /// width and filling style, and its frame is switched off. The field count stays the same,
        /// so the index loop still visits every field once.
        /// </summary>
        private static void GenerateLLSkonto(SubItemTable table)
        {
            foreach (TableLineFooter line in table.Lines.Footer)
            {
                for (var i = 0; i < line.Fields.Count; ++i)
                {
                    if (line.Fields[i] is TableFieldRtf && ((TableFieldRtf)(line.Fields[i])).Contents.Contains("Zahlungsbedingung"))
                    {
                        // Condition, width and filling style are read before RemoveAt. After
                        // removal the old field is gone and these values could no longer be read.
                        var condition = line.Fields[i].Condition;
                        var width = line.Fields[i].Width;
                        var filling = ((PropertyFilling)(line.Fields[i]).Filling).Style;

                        line.Fields.RemoveAt(i);
                        // The new field is created in line.Fields at position i, the spot the old
                        // field occupied. The loop then goes on with the field that followed it.
                        var newtxt = new TableFieldRtf(line.Fields, i);
                        newtxt.Name = "Zahlungsbedingungen";
                        // When Skonto is not empty, it is printed followed by a ¶ break and then
                        // the payment terms. When it is empty, only the payment terms appear.
                        newtxt.Contents = "«Cond(Skonto<>\"\",Skonto + \"¶\",\"\")»«Zahlungsbedingungen»";
                        newtxt.Condition = condition;
                        newtxt.Width = width;
                        newtxt.Filling.Style = filling;
                        // The frame default is turned off and every edge line is hidden, with zero
                        // left and right spacing. The replaced field therefore draws no border of
                        // its own.
                        newtxt.Frame.Default = "false";
                        newtxt.Frame.Top.Line.Visible = "false";
                        newtxt.Frame.Right.Line.Visible = "false";
                        newtxt.Frame.Bottom.Line.Visible = "false";
                        newtxt.Frame.Left.Line.Visible = "false";
                        newtxt.Frame.Left.Space = "0";
                        newtxt.Frame.Right.Space = "0";

                    }
                }
            }
        }

        /// <summary>
        /// Checks whether our mandants need to be migrated and migrates them
        /// </summary>
        /// <param name="oldRoot"></param>
        /// <param name="networkInUse"></param>
        /// <param name="reportProgress"></param>
        /// <returns>the count of mandants + 1 (to count in the main soft)</returns>
        public static double MandantenMigration(string oldRoot, bool networkInUse, ReportProgress reportProgress, bool before2011, bool before2014, bool before2015)
        {
            // Starts at 1 for the main database. With two Mandants it returns 3, and callers
            // divide the progress into three equal parts.
            double mandanten = 1;
            //check for network etc (can also be left fro mpopular area, since there people will have different pcs anyway)

            var iniFile = Path.Combine(oldRoot, Paths.MandantenSettingsDatei.Name);
            // Built before the existence check but used only inside it. A missing ini file means
            // no Mandants, and the method returns 1.
            var iniReader = new IniReader(iniFile);

            var mandantBasePath = Paths.MandantenOrdner.AbsoluterPfad;
            // The Mandant base folder is created even when nothing is migrated.
            Directory.CreateDirectory(mandantBasePath);

            if (File.Exists(iniFile))
            {
                //all mandants (we dont know which network one are pointing to the same folder, so we assume all)

                var counter = iniReader.GetSetting("GENERAL", "COUNTER");
                // A missing COUNTER counts as "0". A value that is not a number makes int.Parse
                // throw out of this method.
                var total = int.Parse(counter ?? "0");
                int numberMandanten = 0;
                // The loop includes total, so COUNTER 3 reads slots 0 to 3. If only slots 1 and 3
                // have names, numberMandanten is 2 and mandanten becomes 3.
                for (var i = 0; i <= total; i++)
                {
                    // Slots without a name do not count. This pass only counts; the migration loop
                    // below reads the same slots again.
                    Mandant mandant = Mandant.ReadMandant(iniFile, i, Paths.MandantenOrdner.GetPathWithAnotherRoot(oldRoot));
                    //Mandantenname muss wegen alter Mddbladren nothwendigerweise gesetzt sein.
                    if (mandant != null && !String.IsNullOrEmpty(mandant.Name))
                    {
                        numberMandanten++;
                    }
                }

                mandanten += numberMandanten;
                // With no named Mandant, nothing is copied and the return value stays 1.
                if (numberMandanten > 0)
                {
                    var migrateMandanten = true;
                    //if settings in our new settings place exist there are some mandatns already created--we will ask them if they want to continue
                    if (Paths.MandantenSettingsDatei.Exists())
                    {
                        // If the new location already has named Mandants, the user is asked once.
                        // Yes goes on with the migration, No skips it. Either answer ends the scan
                        // at the first named Mandant.
                        var newsettings = new IniReader(Paths.MandantenSettingsDatei.AbsoluterPfad);
                        counter = newsettings.GetSetting("GENERAL", "COUNTER");
                        var newtotal = int.Parse(counter ?? "0");
                        for (var i = 0; i <= newtotal; i++)
                        {
                            Mandant mandant = Mandant.ReadMandant(Paths.MandantenSettingsDatei.AbsoluterPfad, i);
                            if (mandant != null && !String.IsNullOrEmpty(mandant.Name))
                            {
                                var result = MessageBox.Show(Strings.Alte_Mandanten_vorhanden_USW, Strings.Alte_Mandanten_migrieren, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result == DialogResult.Yes)
                                {
                                    break;
                                }
                                else
                                {
                                    // Declining skips copying the Mandant ini and every
                                    // per-Mandant update. The count returned still includes the
                                    // old Mandants.
                                    migrateMandanten = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (migrateMandanten)
                    {
                        //we just copy the inifile, because we dont know any path references and so on and just copy the file
                        MigrationCopy(Paths.MandantenSettingsDatei, oldRoot, networkInUse, null);
                        //the main file gets called first
                        var i = 0;

                        // The slots are walked again with the same naming rule as the counting
                        // pass. i counts only the Mandants actually migrated, and it drives the
                        // progress values.
                        for (int dbUpdateCount = 0; dbUpdateCount <= total; dbUpdateCount++)
                        {
                            // Pfad.Root is reset at the start of each iteration, because the
                            // previous Mandant's iteration set it to that Mandant's folder.
                            Pfad.Root = Pfad.AppRoot;
                            var prevRoot = Paths.MandantenOrdner.GetPathWithAnotherRoot(oldRoot);
                            Mandant mandant = Mandant.ReadMandant(iniFile, dbUpdateCount, prevRoot);
                            //Mandantenname muss wegen alter Mddbladren nothwendigerweise gesetzt sein.
                            if (mandant != null && !String.IsNullOrEmpty(mandant.Name))
                            {
                                // Example: with mandanten 3, the first Mandant starts at 0 percent
                                // and the second at 33.
                                reportProgress((int)(i / mandanten * 100), String.Concat("Vorbeireitung der Migration von Mandant Nr. ", i + 1, " von ", numberMandanten, " ..."));


                                // Old and new folders are both named after mandant.Nummer, under
                                // the old and the new Mandant base folder.
                                string mandantendbpath = Path.Combine(prevRoot, mandant.Nummer);
                                string newmandantendbpath = Path.Combine(Paths.MandantenOrdner.AbsoluterPfad, mandant.Nummer);

                                //in case the mandant folder exists, we delete it. This can happen if in networkmode multiple pcs migrate mandants and the need to create a folder, but dont.
                                if (Directory.Exists(newmandantendbpath))
                                    Directory.Delete(newmandantendbpath, true);

                                 // The target folder is recreated empty, so files from an earlier
                                 // attempt do not mix with this copy.
                                 Directory.CreateDirectory(newmandantendbpath); //jezad wira in den neien mandantn ordner seig

                                //settings datei kopieiren
                                File.Copy(Paths.SettingsDatei.GetPathWithAnotherRoot(mandantendbpath), Paths.SettingsDatei.GetPathWithAnotherRoot(newmandantendbpath), true);

                                //wann der mandant ned im networkmode is, denn kopiren wir die db datei weida aussa
                                if (mandant.Netzwerk == Strings.NEIN)
                                {
                                    // The Mandant's own database is copied out. Its path is "<old
                                    // Mandant folder>\<database folder name>\<database file
                                    // name>", mirrored under the new folder.
                                    string dbpath = Path.Combine(mandantendbpath, Paths.DatabaseOrdner.Name, Paths.DatabaseDatei.Name);
                                    string newdbpath = Path.Combine(newmandantendbpath, Paths.DatabaseOrdner.Name, Paths.DatabaseDatei.Name);

                                    Pfad.Root = Path.Combine(mandantBasePath, mandant.Nummer); //root changen, des brauchma im migration copy

                                    // CopyFiles receives the new Mandant folder as mandantenPath,
                                    // so its templates and folders land under that Mandant's root.
                                    CopyFiles(mandantendbpath, false, reportProgress, newmandantendbpath, before2014, before2015); //wir kopieren alles in den eigenen mandantenordner
                                    // Example: with mandanten 3 and i 1, this database reports
                                    // progress in the range 33 to 66. A source at version 12 or
                                    // lower takes the temp-copy path into a fresh empty target.
                                    UpdateDatabase(dbpath, newdbpath, reportProgress, (int)((i) / mandanten * 100), (int)(((i + 1) / mandanten) * 100), false, null, before2011, GetDbVersion(dbpath) <= 12);
                                }
                                else //init file auslesen und schaung wos mit dem netzwerk is
                                {
                                    // A network Mandant's database lives at the path in the
                                    // NETWORK/PATH setting of its old settings file, not in its
                                    // own folder.
                                    var newmandantiniReader = new IniReader(Paths.SettingsDatei.GetPathWithAnotherRoot(mandantendbpath));
                                    var networkPath = newmandantiniReader.GetSetting("NETWORK", "PATH");
                                    string dbpath = Path.Combine(networkPath, Paths.DatabaseOrdner.Name, Paths.DatabaseDatei.Name);

                                    Pfad.Root = Path.Combine(mandantBasePath, mandant.Nummer); //root changen, des brauchma im migration copy
                                    // The version is read from the shared database at dbpath,
                                    // the one updated below.
                                    var dbVersion = GetDbVersion(dbpath);

                                    // mandantenPath is null here, so CopyFiles reads the network
                                    // path from this Mandant's old settings file, through oldRoot.
                                    CopyFiles(mandantendbpath, true, reportProgress, null, before2014, before2015);//wir kopieren alles in den eigenen mandantenordner

                                    // The shared database is updated in place, and only when it is
                                    // still at version 12 or lower. Newer shared databases are
                                    // left untouched.
                                    if (dbVersion <= 12) //when we update the db we also have to update the folders
                                        UpdateDatabase(dbpath, dbpath, reportProgress, (int)((i) / mandanten * 100), (int)(((i + 1) / mandanten) * 100), replaceDatabase: true, before2011: before2011, before2013: true);
                                }
                                // Counted only for migrated Mandants, so skipped slots do not
                                // shift the progress values.
                                i++;
                            }
                        }
                    }
                }
            }
            return mandanten;
        }

        /// <summary>
        /// *REFERENZ*: datenbankupdate für die kb2013
        /// </summary>
        /// <param name="oldPath">Root path of the old installation</param>
        /// <param name="dbPath">Path of the database to update</param>
        /// <param name="reportProgress">The progress reporter</param>
        /// <param name="fileCopyWorker">The background worker which needs to get checked wheter cancellation is pending</param>
        /// <param name="kbVersion">The version the data is migrated from</param>
        /// <returns>Did the update succeeed? We return null if the user declined to continue</returns>
        public static bool? MigrationDatabaseUpdate(string oldPath, string dbPath, ReportProgress reportProgress, BackgroundWorker fileCopyWorker, KbVersion kbVersion)
        {
            //in the update process sometimes we need to check whether changes are before version x
            bool before2011 = (int)kbVersion < 11;
            // The flags compare the numeric value of kbVersion. Example: 13 gives before2011
            // false, before2014 true and before2015 true.
            bool before2014 = (int)kbVersion < 14;
            bool before2015 = (int)kbVersion < 15;

            // Migration works against the application root. Later steps reset it after
            // MandantenMigration has moved it to Mandant folders.
            Pfad.Root = Pfad.AppRoot; //im migration fall is der root a der root

            bool networkInUse;

            try
            {
                // networkInUse stays false unless the old settings file can be read and contains
                // "1".
                networkInUse = false;
                //nieder den kopiervorgang gsandlt, schaung das des do geregt wead
                Logger.Information("Copying Inis and Folders");

                //this is the source that we have to update, beacause its still the old valid path
                var pathToUpdate = dbPath;
                //if mandantenmode is off--we have to this stuff

                if (CommonCode.IsKbo3)
                {
                    //this means that user is in the 3er version and just has no mandantenmode, but needs the new database
                    //we simply update the database, becasue old version and new version are in the same directory.
                    Pfad.Root = Pfad.AppRoot;
                    // This branch updates the database in place with progress from 10 to 100. It
                    // passes no pre-2011 or pre-2013 flags, copies no files and migrates no
                    // Mandants.
                    UpdateDatabase(pathToUpdate, pathToUpdate, reportProgress, 10, 100, true, null, false, false);
                }
                else
                {
                    //check whether we are using a database in the network
                    //is just ini open, because 2013 stuff and after do not support to save network options in there, because we want to know if user is using the 13er sodtware
                    bool proceed = true;
                    try
                    {
                        // Settings come from the old installation's settings file, under oldPath.
                        var iniReader = new IniReader(Paths.SettingsDatei.GetPathWithAnotherRoot(oldPath));

                        // Only the exact text "1" counts as network mode. A missing key or any
                        // other value means local mode.
                        networkInUse = iniReader.GetSetting("Network", "InUse") == "1";
                        var networkPath = iniReader.GetSetting("Network", "Path");

                        if (networkInUse)
                        {
                            // Network mode needs the user's consent. Declining returns null before
                            // any file has been copied or changed.
                            var result = MessageBox.Show(Strings.MIGRATION_DATENBANK_NETZWERKMODUS_VERHINDERT_AUSFUEHRUNG_ALTER_VERSIONEN_FORTFAHREN,
                                                     Strings.FORTSETZEN, MessageBoxButtons.YesNo);
                            proceed = (result == DialogResult.Yes);
                            if (!proceed)
                                return null;

                            //if network is active we have to use the shared source for the database migration
                            pathToUpdate = Paths.DatabaseDatei.GetPathWithAnotherRoot(networkPath);
                        }

                    }
                    catch (Exception e)
                    {
                        //if we can`t open it the 12er soft never was started. We then just proceed as if the mandantenmode is of
                        Logger.Warning("Couldnt open old Settings file: " + e.StackTrace);
                    }
                    // Cancellation is checked only at this point. Once copying starts, the
                    // migration runs to the end. fileCopyWorker must be non-null in this branch.
                    if (fileCopyWorker.CancellationPending) return false;
                    //we make a small backup in our new v13 databasefolder, no matter if network is used or not because they shoulnt even know that there is a migration copy and so on. In a network environment some client have to work, others not
                    try
                    {
                        // Backup.Optimize runs on the source database before it is changed. A
                        // failure is only logged, and the migration continues.
                        Backup.Backup.Optimize(pathToUpdate);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.StackTrace);
                    }

                    // Set again because the network check above may have taken time or thrown.
                    // CopyFiles expects the application root.
                    Pfad.Root = Pfad.AppRoot;
                    //we dont have a mandant anymore, so we copy all files.  Pfad.Root is the same here and at the updating process is also fixed to path.appRoot
                    CopyFiles(oldPath, networkInUse, reportProgress, null, before2014, before2015);

                    //update all mandantdatabases and check how many we have to copy later
                    var amountOfMandanten = MandantenMigration(oldPath, networkInUse, reportProgress, before2011, before2014, before2015);

                    //update the mainfile.  We can see wheteher the db should get an update because with mandantenmode
                    //we update them already, while there we dont.
                    //the progress is: all already migratet mandants + (100/count) *2
                    reportProgress(((int)((amountOfMandanten - 1) / amountOfMandanten * 100)), "Vorbereitung der Migration der Hauptdatenbank ...");

                    // The version is read after the Mandants are migrated, from the database this
                    // branch will update: the shared one in network mode, otherwise dbPath.
                    var dbVersion = GetDbVersion(pathToUpdate); //we have to find out if our database is v12 or (and now)higher?

                    Pfad.Root = Pfad.AppRoot;
                    // With the local source, the data goes to the application's database file. In
                    // network mode the shared database is updated in place. Example: with 3
                    // databases in total, this update reports from 66 to 100.
                    if (dbVersion <= 12)
                        UpdateDatabase(pathToUpdate, pathToUpdate == dbPath ? Paths.DatabaseDatei.AbsoluterPfad : pathToUpdate, reportProgress,
                            (int)((amountOfMandanten - 1) / amountOfMandanten * 100), 100, networkInUse,
                            before2011: before2011, before2013: true);
                    else
                        UpdateDatabase(pathToUpdate, pathToUpdate == dbPath ? Paths.DatabaseDatei.AbsoluterPfad : pathToUpdate, reportProgress,
                            (int)((amountOfMandanten - 1) / amountOfMandanten * 100), 100, networkInUse);

                    //in the end
                    reportProgress(100, "Fertig.");

                }

            }
            catch (Exception e)
            {
                // Any exception ends the migration with false. Steps already finished, such as
                // copies and Mandant updates, are not rolled back.
                Logger.Error(e.StackTrace);
                return false;
            }

            // Reached after both branches complete, including the in-place branch that reports no
            // final "Fertig.".
            return true;
        }

        /// <summary>
        /// Calls the static getAlternativeSQLStatement(string) on a patch class, whether it is
        /// public or not. If the method does not exist, GetMethod returns null and Invoke throws,
        /// and UpdateDatabase catches and logs that.
        /// </summary>
        private static string GetAlternativeQuery(Type classtype, string temppath)
        {
            return (string)classtype.GetMethod("getAlternativeSQLStatement", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { temppath });
        }

        /// <summary>
        /// Shared by the string and list variants below. It returns whatever the patch class's
        /// getSQLStatement produces for temppath.
        /// </summary>
        private static object GetQuery(Type classtype, string temppath)
        {
            return classtype.GetMethod("getSQLStatement",
                                                         BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { temppath });
        }

        /// <summary>
        /// Patch classes of the single-statement kinds must return a string. Any other type throws
        /// InvalidCastException here.
        /// </summary>
        private static string GetQueryWithReflections(Type classtype, string temppath)
        {
            return (string)GetQuery(classtype, temppath);
        }

        /// <summary>
        /// List-kind patch classes must return a List&lt;string&gt;. Any other type throws
        /// InvalidCastException.
        /// </summary>
        private static List<string> GetQueriesWithReflections(Type classtype, string temppath)
        {
            return (List<string>)GetQuery(classtype, temppath);
        }

        /// <summary>
        /// Builds the patch class name by convention. For example, table "Customers" at version 11
        /// gives SelsaVan.DBUpdate.SQLStatementCustomersV11. Type.GetType without an
        /// assembly name finds only types in the calling assembly or mscorlib; a null result skips
        /// the patch.
        /// </summary>
        private static String GetSqlStatementClassName(string table, int version)
        {
            return "SelsaVan.DBUpdate.SQLStatement" + table + "V" + version;
        }

        /// <summary>
        /// Example: table "Customers" at version 11 gives
        /// "SelsaVan.DBUpdate.SQLStatementListCustomersV11". As with the single-statement names, a
        /// type that cannot be found is skipped.
        /// </summary>
        private static String GetSqlStatementListClassName(string table, int version)
        {
            return "SelsaVan.DBUpdate.SQLStatementList" + table + "V" + version;
        }

        /// <summary>
        /// Calculates the actual progress number when updating the database
        /// We do that because updating the databases to the latest version
        /// can consist out of several executions of db updates
        /// </summary>
        /// <param name="rangefrom"></param>
        /// <param name="rangeTo"></param>
        /// <param name="progress"></param>
        /// <returns></returns>
        private static int CalculateProgress(int rangefrom, int rangeTo, double progress)
        {
            // Maps a 0–100 value into the caller's range, cut off toward zero. Example: range 40
            // to 60 with progress 50 gives 20 * 50 / 100 + 40 = 50.
            return (int)((rangeTo - rangefrom) * progress / 100 + rangefrom);
        }

        /// <summary>
        /// Updates the database from oldPath and writes it into newPath using
        /// the updater class methods
        /// </summary>
        /// <param name="oldPath"></param>
        /// <param name="newPath"></param>
        /// <param name="report"></param>
        /// <param name="progressRangeFrom">what is the lower limit of the progress of this db migration</param>
        /// <param name="progressRangeTo">what is the highest limit of the progress of this db migration</param>
        /// <param name="replaceDatabase">in 2013 version, we replace the database anyway, but in version 2011 we need to copy files and change the connection string of the new database. we dont digg anyway</param>
        /// <param name="manualDbVersion">If the version of the database cannot be determined automatically</param>
        /// <param name="before2011">Is this database created before 2011?</param>
        /// <param name="before2013">Is this database created before 2013?</param>
        public static void UpdateDatabase(string oldPath, string newPath, ReportProgress report, int progressRangeFrom, int progressRangeTo, bool replaceDatabase = false, int? manualDbVersion = null, bool before2011 = false, bool before2013 = false)
        {
            // The update runs in phases. It prepares the files, then applies or collects each
            // version's patches. It runs the collected statements on the target and converts
            // version-12 data. Finally it deletes the temp file and writes the new version number.
            // An exception inside the main try leaves the method before the temp file is deleted
            // and before the version is written.
            Logger.Information("Database update started, old Path = " + oldPath + ", new Path = " + newPath);
            Logger.Information(replaceDatabase ? "Replacing Database" : "Copying Database");

            // Patch classes and the source connection use temppath. Without before2013 it is the
            // old file itself.
            var temppath = oldPath;

            // For sources before version 13, the data is read from a temp copy, and the target
            // starts as an empty template database.
            if (before2013)
            {
                //dbversion is before 13
                //create a temp file from which we migrate
                temppath += ".migrationtemp";
                // The backup is made once: "main.mdb" becomes "main.mdbmigrations.backup", with no
                // dot in between. A second run keeps the first backup.
                if (replaceDatabase && !File.Exists(oldPath + "migrations.backup"))
                {
                    //create backup of oldpath just in 2011 version. we dont need it later
                    File.Copy(oldPath, oldPath + "migrations.backup");
                }
                // The temp copy is overwritten, so a temp copy left over from an earlier failed
                // run is replaced with current data.
                File.Copy(oldPath, temppath, true);

                //the new connection string needs the file to exist, we copy the empty file and then migrate

                var newFile = new FileInfo(newPath);

                if (newFile.DirectoryName != null)
                    Directory.CreateDirectory(newFile.DirectoryName);

                // The target is overwritten with the empty template. When oldPath equals newPath,
                // the old data now exists only in the temp copy and in the backup, if one was
                // made.
                File.Copy(Pfad.AppRoot + "\\database\\main_leer.mdb", newPath, true);
            }

            // The pre-2011 schema is applied to temppath, the source, before its version is read.
            // The patches below then see the 2011 layout.
            if (before2011)
            {
                //if some migration source is 2011 then this needs to be copied
                MigrateToKb2011(temppath);
            }

            // Statements collected here run only after all versions are walked, on the target
            // connection, in the order they were added.
            var sqlcommands = new List<String>();
            //get current db version
            var version = manualDbVersion ?? GetDbVersion(temppath);
            Logger.Information("Going through SQL Queries, DBVersion = " + version);
            Logger.Information("Current highest DB Version = " + DbUpdateInfo.CurrentDatabaseVersion);

            // The target and the source each get their own connection string. For an in-place
            // update without before2013, both point to the same file.
            var newConnectionString = String.Format(ConnectionString, newPath);
            var oldConnectionString = String.Format(ConnectionString, temppath);

            // Created even when it is never opened, so the finally below can always call Close.
            var connectionFrom = new OleDbConnection(oldConnectionString);

            // There is no catch here. Only the finally closes the source connection, and
            // exceptions reach the caller.
            try
            {
                // The target connection is open for the patch loop and for running the collected
                // statements. It closes before the version-12 conversion.
                using (var connection = new OleDbConnection(newConnectionString))
                {
                    connection.Open();
                    // The source connection is opened only when the source differs from the target,
                    // which includes the temp copy of an in-place update. When they match it stays
                    // closed, and statements sent to it fail and are logged as warnings.
                    if (newPath != temppath)
                    {
                        connectionFrom.Open();
                    }
                    //get the sql commands
                    for (var i = version; i < DbUpdateInfo.CurrentDatabaseVersion; ++i)
                    {
                        // Patches run for each version from the current one up to, but not
                        // including, CurrentDatabaseVersion. Example: version 10 with current 14
                        // applies 10, 11, 12 and 13. A version at or above current applies none.
                        Logger.Information("Applying DB Patch for Version " + i);
                        //get the resource table for the current database version

                        Dictionary<string, DbUpdateInfo.UpdateType> table;

                        // Versions without an entry leave table null, and that step is skipped.
                        DbUpdateInfo.Updates.TryGetValue(i, out table);

                        if (table != null)
                        {
                            foreach (KeyValuePair<string, DbUpdateInfo.UpdateType> update in table)
                            {
                                string classname;
                                Type classtype;
                                // Kb13FieldsSQLStatement always runs right away, on the source.
                                // SQLStatementList runs right away on the source for versions
                                // below 11 and is collected otherwise. SQLStatementWithException
                                // runs right away on the target. SQLStatement and
                                // SQLStatementListWithNewPath are collected and run later on the
                                // target.
                                switch (update.Value)
                                {
                                    case DbUpdateInfo.UpdateType.SQLStatement:
                                        {
                                            classname = GetSqlStatementClassName(update.Key, i);
                                            classtype = Type.GetType(classname);
                                            // A missing patch class is skipped without a log
                                            // entry.
                                            if (classtype != null)
                                            {
                                                sqlcommands.Add(GetQueryWithReflections(classtype, temppath));
                                            }
                                        }
                                        break;
                                    case DbUpdateInfo.UpdateType.Kb13FieldsSQLStatement:
                                        {
                                            classname = GetSqlStatementListClassName(update.Key, i);
                                            classtype = Type.GetType(classname);

                                            // Within one list, the first failing query stops the
                                            // rest of that list. The exception is logged as a
                                            // warning, and the next patch still runs.
                                            try
                                            {

                                                var queries = new List<string>();
                                                if (classtype != null)
                                                {
                                                    queries.AddRange(GetQueriesWithReflections(classtype, temppath));
                                                }
                                                var cmd = new OleDbCommand { Connection = connectionFrom };
                                                foreach (var q in queries)
                                                {
                                                    cmd.CommandText = q;
                                                    cmd.ExecuteNonQuery();
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                Logger.Warning(e.StackTrace);
                                            }

                                        }
                                        break;
                                    case DbUpdateInfo.UpdateType.SQLStatementList:
                                        {
                                            classname = GetSqlStatementListClassName(update.Key, i);
                                            classtype = Type.GetType(classname);
                                            //bei alten versionen haun fa die listen de db-update aba flefehla auf, darum schaun das des immer rennt
                                            if (i < 11)
                                            {
                                                // For versions before 11 the list runs at once, on
                                                // the source, with the same stop-on-first-failure
                                                // rule as the Kb13 kind.
                                                try
                                                {

                                                    var queries = new List<string>();
                                                    if (classtype != null)
                                                    {
                                                        queries.AddRange(GetQueriesWithReflections(classtype, temppath));
                                                    }
                                                    var cmd = new OleDbCommand { Connection = connectionFrom };
                                                    foreach (var q in queries)
                                                    {
                                                        cmd.CommandText = q;
                                                        cmd.ExecuteNonQuery();
                                                    }
                                                }
                                                catch (Exception e)
                                                {
                                                    Logger.Warning(e.StackTrace);
                                                }

                                            }
                                            else
                                            {
                                                // From version 11 on, the list is collected. Its
                                                // statements then run on the target with
                                                // per-statement error handling.
                                                if (classtype != null)
                                                {
                                                    sqlcommands.AddRange(GetQueriesWithReflections(classtype, temppath));
                                                }
                                            }
                                        }
                                        break;
                                    case DbUpdateInfo.UpdateType.SQLStatementListWithNewPath:
                                        {
                                            classname = GetSqlStatementListClassName(update.Key, i);
                                            classtype = Type.GetType(classname);
                                            if (classtype != null)
                                            {
                                                sqlcommands.AddRange(GetQueriesWithReflections(classtype, temppath));
                                            }
                                        }
                                        break;
                                    case DbUpdateInfo.UpdateType.SQLStatementWithException:
                                        {
                                            classname = GetSqlStatementClassName(update.Key, i);
                                            classtype = Type.GetType(classname);
                                            if (classtype != null)
                                            {
                                                string query = GetQueryWithReflections(classtype, temppath);
                                                // Runs at once on the target, before any collected
                                                // statement, although it comes later in the version
                                                // walk.
                                                var cmd = new OleDbCommand { Connection = connection, CommandText = query };
                                                try
                                                {
                                                    cmd.ExecuteNonQuery();
                                                }
                                                catch
                                                {
                                                    // If the main statement fails, the alternative
                                                    // statement is tried. If that also fails, only a
                                                    // warning is logged and the update goes on.
                                                    try
                                                    {
                                                        Logger.Warning("Alternative Statement for " + classname);
                                                        query = GetAlternativeQuery(classtype, temppath);
                                                        cmd.CommandText = query;
                                                        cmd.ExecuteNonQuery();
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        Logger.Warning("Alternative Statement exception:\n " + e.StackTrace);
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }


                    //execute the sql commands
                    var sqlcmd = new OleDbCommand { Connection = connection };
                    // The collected statements run one by one. No failure stops the loop.
                    for (var i = 0; i < sqlcommands.Count; i++)
                    {
                        // The collected statements fill the first half of the range. Example: 4
                        // statements in range 0 to 100 report 12, 25, 37 and 50.
                        var progress = CalculateProgress(
                            progressRangeFrom,
                            progressRangeTo,
                            (i + 1.0) / sqlcommands.Count * 50);

                        if (report != null)
                            report(progress, "Führe Migrationsschritt " + (i + 1) + " von " + sqlcommands.Count + " aus");

                        string sql = sqlcommands[i];

                        try
                        {
                            sqlcmd.CommandText = sql;
                            sqlcmd.ExecuteNonQuery();
                        }
                        catch (OleDbException ex)
                        {
                            // Only the first OLE DB error is checked. SQL states 3022 and 3078 are
                            // logged as warnings and every other state as an error. In both cases
                            // the next statement still runs.
                            OleDbError error = ex.Errors[0];

                            if (error != null && error.SQLState != "3022" && error.SQLState != "3078") //3078 wird geworfen wenn die Tabelle bereits vorhanden ist. im SP1 zu v11 sollte dis ignoriert werdn.
                                Logger.Error(ex.Message + " " + sql);
                            else
                            {
                                Logger.Warning(ex.Message + " " + sql);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Non-OLE DB exceptions log only their stack trace, without the SQL
                            // text.
                            Logger.Error(ex.StackTrace);
                        }
                    }


                }
                // Reported even when there were no statements, so the progress bar reaches the
                // middle of the range before the conversion.
                int halfProgress = CalculateProgress(progressRangeFrom, progressRangeTo, 50);

                if (report != null)
                    report(halfProgress, "Aktualisiere Tabellen");

                // Uses the version read at the start, not the one written later, so only sources
                // at version 12 or lower get the conversion.
                if (version <= 12)
                {
                    //this block makes all the updates for the 12ers i want to save in the soft

                    //make a fast conversion to save the current draft from the user---it may doesn`t interfere the mandantenmode!!
                    if (File.Exists(Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfad, "Druckvorlage13.lst")))
                    {
                        // The shared template name wins over the per-user name when both files
                        // exist in the in-use folder.
                        Settings.Instance.Standardvorlage = "Druckvorlage13.lst";
                    }
                    else if (File.Exists(Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfad, "Druckvorlage13-" + Environment.UserName + ".lst")))
                    {
                        Settings.Instance.Standardvorlage = "Druckvorlage13-" + Environment.UserName + ".lst";
                    }



                    // A new connection to the source is opened here. It works even when
                    // connectionFrom was never opened because source and target are the same file.
                    var oldConnection = new OleDbConnection(connectionFrom.ConnectionString);
                    oldConnection.Open();


                    // Reminder rows and reminder steps are read from the source. This fills the
                    // second half of the progress range.
                    UpdateMahnungenV12(oldConnection, report, progressRangeFrom, progressRangeTo);

                    //wir brauchen dringend wan wasdn gibt a kassa, weil muas i zwingan owa aussi
                    if (WelleNex.DbModel.DAL.KassenbuchKasse.Get().Count == 0)
                    {
                        // If there is no cash register yet, a default one is created with start
                        // balance 0, next number 1, and the current time as the number's time
                        // stamp.
                        var standardkasse = new WelleNex.DbModel.TableDescription.KassenbuchKasse()
                        {
                            Name = "Standardkasse",
                            ResetStyle = 0,
                            Anfangssaldo = 0.0m,
                            NaechsteNummer = 1,
                            NaechsteNummerTimeStamp = DateTime.Now

                        };
                        WelleNex.DbModel.DAL.KassenbuchKasse.UpdateInsertDelete(standardkasse);

                    }
                    // Old settings are copied after the reminder steps. A key written by both ends
                    // with the value from the old Settings table.
                    UpdateSettingsV12(oldConnection);

                    // The source connection is not needed after this line. The next-number seeds
                    // below are read through the DAL.
                    oldConnection.Close();

                    //set numbers



                    //Artikeln suacha und schaung wos do a noamol angleicht wead von 0100?
                    var ArtikelMax = WelleNex.DbModel.DAL.Product.Get().Count > 0 ? WelleNex.DbModel.DAL.Product.Get().Max(product => product.ID) : (int?)null;
                    // The product with the highest ID supplies the next-number seed. An empty or
                    // whitespace CodeNr becomes "0000". Example: if the highest ID is 57 with
                    // CodeNr "A-0057", then ArtikelnummerNn is "A-0057". Tables that are empty, or
                    // whose highest ID is 0, are skipped.
                    if (ArtikelMax != null && ArtikelMax != 0)
                    {

                        var max = WelleNex.DbModel.DAL.Product.Get().Single(product => product.ID == ArtikelMax).CodeNr.Value;
                        if (string.IsNullOrEmpty(max.Trim()))
                            max = "0000";
                        WelleNex.Einstellungen.Settings.Instance.ArtikelnummerNn = max;
                        Logger.Debug("StaticSettings.Instance.ArtikelnummerNn: " + WelleNex.Einstellungen.Settings.Instance.ArtikelnummerNn);
                    }

                    // Same rule for incoming invoices: the Buchungsnummer of the highest ID seeds
                    // EingangsrechnungsnummerNn.
                    var EingangsrechnungMax = WelleNex.DbModel.DAL.Eingangsrechnung.Get().Count > 0 ? WelleNex.DbModel.DAL.Eingangsrechnung.Get().Max(eingangsrechnung => eingangsrechnung.ID) : (int?)null;
                    if (EingangsrechnungMax != null && EingangsrechnungMax != 0)
                    {

                        var max = WelleNex.DbModel.DAL.Eingangsrechnung.Get().Single(eingangsrechnung => eingangsrechnung.ID == EingangsrechnungMax).Buchungsnummer.Value;
                        if (string.IsNullOrEmpty(max.Trim()))
                            max = "0000";
                        WelleNex.Einstellungen.Settings.Instance.EingangsrechnungsnummerNn = max;
                        Logger.Debug("StaticSettings.Instance.EingangsrechnungsnummerNn: " + WelleNex.Einstellungen.Settings.Instance.EingangsrechnungsnummerNn);
                    }

                    // Same rule for customers: the Nummer of the highest ID seeds KundennummerNn.
                    var KundenMax = WelleNex.DbModel.DAL.Customer.Get().Count > 0 ? WelleNex.DbModel.DAL.Customer.Get().Max(customer => customer.ID) : (int?)null;
                    if (KundenMax != null && KundenMax != 0)
                    {

                        var max = WelleNex.DbModel.DAL.Customer.Get().Single(customer => customer.ID == KundenMax).Nummer.Value;
                        if (string.IsNullOrEmpty(max.Trim()))
                            max = "0000";
                        WelleNex.Einstellungen.Settings.Instance.KundennummerNn = max;
                        Logger.Debug("StaticSettings.Instance.KundennummerNn: " + WelleNex.Einstellungen.Settings.Instance.KundennummerNn);
                    }

                    // Same rule for distributors: the Nummer of the highest ID seeds
                    // LieferantennummerNn.
                    var LieferantenMax = WelleNex.DbModel.DAL.Distributor.Get().Count > 0 ? WelleNex.DbModel.DAL.Distributor.Get().Max(distributor => distributor.ID) : (int?)null;
                    if (LieferantenMax != null && LieferantenMax != 0)
                    {

                        var max = WelleNex.DbModel.DAL.Distributor.Get().Single(distributor => distributor.ID == LieferantenMax).Nummer.Value;
                        if (string.IsNullOrEmpty(max.Trim()))
                            max = "0000";
                        WelleNex.Einstellungen.Settings.Instance.LieferantennummerNn = max;
                        Logger.Debug("StaticSettings.Instance.LieferantennummerNn: " + WelleNex.Einstellungen.Settings.Instance.LieferantennummerNn);
                    }

                    // Same rule for carriers: the Nummer of the highest ID seeds
                    // SpediteursnummerNn.
                    var SpediteurMax = WelleNex.DbModel.DAL.Carrier.Get().Count > 0 ? WelleNex.DbModel.DAL.Carrier.Get().Max(carrier => carrier.ID) : (int?)null;
                    if (SpediteurMax != null && SpediteurMax != 0)
                    {

                        var max = WelleNex.DbModel.DAL.Carrier.Get().Single(carrier => carrier.ID == SpediteurMax).Nummer.Value;
                        if (string.IsNullOrEmpty(max.Trim()))
                            max = "0000";
                        WelleNex.Einstellungen.Settings.Instance.SpediteursnummerNn = max;
                        Logger.Debug("StaticSettings.Instance.SpediteursnummerNn: " + WelleNex.Einstellungen.Settings.Instance.SpediteursnummerNn);
                    }
                }


                // The end of the range is reported only when the whole try block completes.
                int endProgress = CalculateProgress(progressRangeFrom, progressRangeTo, 100);
                if (report != null)
                    report(endProgress, "Migration der Datenbank erfolgreich.");

            }
            finally
            {
                // Close on a connection that was never opened has no effect, so the same call
                // covers both the source-differs case and the source-equals-target case.
                if (connectionFrom != null)
                    connectionFrom.Close();
            }

            #region temporäre Files löschen
            Logger.Information("Deleting temporary files");

            // Only before2013 created a temp file. Without it, temppath is the old database and
            // must not be deleted.
            if (before2013)
            {
                try
                {
                    File.Delete(temppath);
                }
                catch (Exception e)
                {
                    Logger.Error(e.Message);
                }

            }
            #endregion

            Logger.Information("Writing DB Version");

            // The version is written to the target's "Setting" table, singular. GetDbVersion also
            // reads that table if "Settings" fails. Errors here are not caught, so they reach the
            // caller.
            using (var connection = new OleDbConnection(newConnectionString))
            {
                try
                {
                    connection.Open();

                    var readCmd = new OleDbCommand("SELECT [ID] FROM Setting WHERE [Section] = 'Database' AND [Key] = 'Version'", connection);
                    var readscalar = readCmd.ExecuteScalar();

                    // With no version row, ExecuteScalar returns null and Convert.ToInt32 gives 0.
                    // The UPDATE for ID 0 then changes nothing.
                    var id = Convert.ToInt32(readscalar);

                    // CurrentDatabaseVersion and the ID are numbers concatenated into the SQL
                    // text.
                    var cmd = new OleDbCommand("UPDATE Setting Set Val = " + DbUpdateInfo.CurrentDatabaseVersion +
                                             "  WHERE [ID] = " + id + " ", connection);
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    if (connection != null)
                        connection.Close();
                }
                try
                {
                    // Backup.Optimize runs after the connection is closed. A failure is logged and
                    // does not undo the version write.
                    Backup.Backup.Optimize(newPath);
                }
                catch (Exception e)
                {
                    Logger.Error(e.StackTrace);
                }
            }

        }

        #region Update Settings And Mahnungen from KB12 to KB13

        /// <summary>
        /// Sets the KB13 Settings to the KB12 settings
        /// </summary>
        /// <param name="oldConnection"></param>
        private static void UpdateSettingsV12(OleDbConnection oldConnection)
        {

            // Copies each old Settings row into the new settings through the DAL. Matching is by
            // Key and Section: a match is updated, otherwise a new row is inserted. The first
            // failure ends the loop, and the rows already written stay written.
            try
            {
                var readCmd = new OleDbCommand("SELECT [ID], [Key], [Val], [Section] FROM Settings", oldConnection);
                OleDbDataReader reader = readCmd.ExecuteReader();
                // The new settings are read once, before the loop. Two old rows with the same key
                // and section that have no existing match are therefore both inserted.
                var settings = WelleNex.DbModel.DAL.Setting.Get();
                while (reader != null && reader.Read())
                {
                    var newsetting = new WelleNex.DbModel.TableDescription.Setting()
                    {
                        Key = reader["Key"].ToString(),
                        Section = reader["Section"].ToString(),
                        Val = reader["Val"].ToString()
                    };
                    // The Document/Logo flag changes from "1" or other text to a boolean string:
                    // "1" becomes "True", anything else becomes "False".
                    if (newsetting.Key == "Logo" && newsetting.Section == "Document")
                    {
                        newsetting.Val = (newsetting.Val == "1").ToString();
                    }

                    var oldsetting = settings.FirstOrDefault(
                                                                setting => setting.Key == newsetting.Key && setting.Section == newsetting.Section);
                    if (oldsetting != null)
                    {
                        oldsetting.Val = newsetting.Val;
                        WelleNex.DbModel.DAL.Setting.UpdateInsertDelete(oldsetting, false);
                    }
                    else
                    {
                        WelleNex.DbModel.DAL.Setting.UpdateInsertDelete(newsetting, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.StackTrace);
            }
        }

        #region Update Mahnung

        /// <summary>
        /// Updates the old vesion 12 stuff to new version 13
        /// </summary>
        /// <param name="oldConnection"></param>
        /// <param name="report"></param>
        /// <param name="progressRangeFrom"></param>
        /// <param name="progressRangeTo"></param>
        private static void UpdateMahnungenV12(OleDbConnection oldConnection, ReportProgress report, int progressRangeFrom, int progressRangeTo)
        {

            // Two parts. First, every PayReminderLogs row is converted into a reminder and a
            // reminder payment. Second, every PaymentsReminder row is stored as a reminder step
            // for its level. Any exception ends the whole method, leaving what was already
            // written.
            try
            {
                //Die Daten zur Mahnung aus der Payment auslesen

                var readCmd = new OleDbCommand("SELECT ID, Variablen, Felder FROM PayReminderLogs", oldConnection);
                using (var reader = readCmd.ExecuteReader())
                {
                    // The existing reminders are read once and handed to every conversion, so rows
                    // converted during this loop are not in that list.
                    var mahnungen = WelleNex.DbModel.DAL.PayReminderLog.Get();
                    // The count is only used for progress. With 0 rows the loop body never runs,
                    // so there is no division by zero.
                    var anzahl = Convert.ToInt32(new OleDbCommand("SELECT COUNT(*) FROM PayReminderLogs", oldConnection).ExecuteScalar());
                    double i = 0.0;
                    while (reader != null && reader.Read())
                    {
                        // Fills the second half of the range, one step per old log row.
                        var progress = CalculateProgress(
                            progressRangeFrom,
                            progressRangeTo,
                            i / anzahl * 50 + 50);

                        if (report != null)
                            report(progress, "Aktualisiere Tabellen Schritt " + i + " von " + anzahl);

                        // Each row can produce a reminder, a payment, both or neither. A null
                        // result is skipped.
                        Mahnung mahnung = MahnungsConverter.ConvertRowToMahnung(reader, mahnungen);
                        if (mahnung != null)
                        {
                            WelleNex.DbModel.DAL.PayReminderLog.UpdateInsertDelete(mahnung);
                        }
                        var mahnungszahlung = MahnungsConverter.ConvertRowToMahnungsZahlung(reader);
                        if (mahnungszahlung != null)
                            WelleNex.DbModel.DAL.PayReminderLogPayment.UpdateInsertDelete(mahnungszahlung);


                        i++;
                    }

                }
                // Reminder steps are read from the source's PaymentsReminder table, one row per
                // step.
                readCmd = new OleDbCommand(
                    "SELECT Typ, Bezeichnung, Vortext, Bedingungen, Frist, Mahnspesen, Verzugszinsen FROM PaymentsReminder",
                    oldConnection);
                using (var reader = readCmd.ExecuteReader())
                {
                    while (reader != null && reader.Read())
                    {
                        // Typ is the step level. A NULL or non-numeric Typ makes int.Parse throw,
                        // which ends the method through the outer catch.
                        int mahnart = int.Parse(reader["Typ"].ToString());

                        // Columns that are NULL leave the Mahnschritt's own defaults in place.
                        // Only non-NULL columns are copied.
                        Mahnschritt steigerungsstufe = new Mahnschritt();

                        if (!(reader["Bezeichnung"] == DBNull.Value))
                        {
                            steigerungsstufe.Bezeichnung = reader["Bezeichnung"].ToString();
                        }
                        if (!(reader["Vortext"] == DBNull.Value))
                        {
                            steigerungsstufe.Vortext = reader["Vortext"].ToString();
                        }
                        if (!(reader["Bedingungen"] == DBNull.Value))
                        {
                            steigerungsstufe.Bedingungen = reader["Bedingungen"].ToString();
                        }
                        if (!(reader["Frist"] == DBNull.Value))
                        {
                            steigerungsstufe.Frist = Convert.ToInt32(reader["Frist"]);
                        }
                        if (!(reader["Mahnspesen"] == DBNull.Value))
                        {
                            steigerungsstufe.Mahnspesen = Convert.ToDecimal(reader["Mahnspesen"]);
                        }
                        if (!(reader["Verzugszinsen"] == DBNull.Value))
                        {
                            steigerungsstufe.Verzugszinsen = Convert.ToDecimal(reader["Verzugszinsen"]);
                        }

                        Settings.Instance.SetMahnSchrittByLevel(mahnart, steigerungsstufe);



                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.StackTrace);
            }

        }

        #endregion

        #endregion

        #region Copy old Report, Product and Mandant Folders

        /// <summary>
        /// Copies one file or folder from the old root. An item that is not network-dependent, or
        /// any item outside network mode, goes through CopyFrom. In network mode a
        /// network-dependent item is copied only for the Druckvorlage13 case, into the network
        /// reports folder; otherwise it is not copied at all. Errors are logged and never thrown.
        /// </summary>
        private static void MigrationCopy(Pfad fileOrFolderToCopy, string rootOldPath, bool networkInUse, string mandantenPath, string customName = null, bool druckvorlage13Handle = false)
        {
            try
            {
                Logger.Debug("fileOrFolderToCopy: " + fileOrFolderToCopy.Name + " rootOldPath: " + rootOldPath);
                //if we are in networkmode and want to copy one network dependent file, its always different and we have to get the 
                if (!fileOrFolderToCopy.IsNetworkDependent() || !networkInUse)
                {
                    fileOrFolderToCopy.CopyFrom(rootOldPath, mandantenPath, customName);
                }
                else
                {
                    if (druckvorlage13Handle && customName != null)
                    {
                        // The network path comes from NETWORK/PATH in the old settings file under
                        // rootOldPath.
                        var iniReader = new IniReader(Paths.SettingsDatei.GetPathWithAnotherRoot(rootOldPath));
                        var networkPath = iniReader.GetSetting("NETWORK", "PATH");
                        var networkmainreportPath = Paths.ReportsOrdnerNetzwerk.GetPathWithAnotherRoot(networkPath);
                        // Copied with overwrite, under customName, into the network reports
                        // folder. CopyFiles then moves it from there into the in-use folder.
                        File.Copy(fileOrFolderToCopy.GetPathWithAnotherRoot(rootOldPath), Path.Combine(networkmainreportPath, customName), true);
                    }
                }

            }

            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        #endregion


        #region Datenbankversion ermitteln

        /// <summary>
        /// Get the database version from the database currently open
        /// If version could not be read, throws exception
        /// </summary>
        /// <param name="oldpath"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private static int GetDbVersion(string oldpath)
        {
            // Reads the version text from "Settings" and falls back to "Setting". A missing row
            // gives "" through Convert.ToString(null), and a value that does not parse gives 0;
            // either way every patch from version 0 is applied. If the file cannot be opened, the
            // fallback runs on a closed connection and its exception leaves the method.
            var oldConString = String.Format(ConnectionString, oldpath);
            var connection = new OleDbConnection(oldConString);
            var cmd = new OleDbCommand("select Val from Settings where [Section]='Database' AND [Key]='Version'", connection);
            int version;
            try
            {
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }
                var versionText = Convert.ToString(cmd.ExecuteScalar());
                Int32.TryParse(versionText, out version);
            }
            catch
            {
                cmd = new OleDbCommand("select Val from Setting where [Section]='Database' AND [Key]='Version'",
                                        connection);
                string versionText = Convert.ToString(cmd.ExecuteScalar());
                Int32.TryParse(versionText, out version);
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }

            return version;
        }

        #endregion

        #region Debugging
        // ReSharper disable once UnusedMember.Local
        private static void LogTable(OleDbConnection conn)
        {
            // Logs every user table name and each of its column names. Failures are logged and not
            // thrown.
            try
            {
                // The restriction array selects catalog, schema, name and type. Only the fourth
                // restriction is set, to "TABLE", so system tables and views are left out.
                DataTable tables = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                if (tables == null)
                    return;


                for (var i = 0; i < tables.Rows.Count; i++)
                {
                    // Column 2 of the OLE DB tables schema is TABLE_NAME.
                    var name = tables.Rows[i].ItemArray[2].ToString();
                    Logger.Information(name);
                    // Restricting the third value to the table name returns only that table's
                    // columns.
                    var columns = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, name });
                    if (columns == null)
                        continue;

                    foreach (DataRow row in columns.Rows)
                        Logger.Information(row["COLUMN_NAME"].ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
        }
        #endregion

        #region KB13 Druckvorlagendateien update
        /// <summary>
        /// Returns false without changing anything if a text object named Mahnbetreff already
        /// exists. Otherwise it adds that object, then sets conditions so that Artikelliste,
        /// Dokument-Nummer and Rechnungsnummer are hidden on reminders.
        /// </summary>
        public static bool create_reminder_subject(ProjectList proj, int layer_id)
        {

            bool AlreadyUpdated = false;

            for (var i = 0; i < proj.Objects.Count; ++i)
            {
                var obj = proj.Objects[i];
                if (obj is ObjectText && ((ObjectText)obj).Name == "Mahnbetreff")
                {
                    return false;
                }
            }

            if (!AlreadyUpdated)
            {
                // The text box spans Top 100000 to 115000, its Top plus its Height of 15000.
                // create_reminder_table places the reminder container at Top 115000, directly
                // below it.
                var objbetreff = new ObjectText(proj.Objects);
                objbetreff.Name = "Mahnbetreff";

                objbetreff.Position.Left = "18000";
                objbetreff.Position.Top = "100000";
                objbetreff.Position.Width = "160000";
                objbetreff.Position.Height = "15000";

                objbetreff.Condition = "DokumentTyp.Mahnung";
                objbetreff.Filling.Style = "0";
                // A negative layer_id leaves the object on its default layer. 0 and higher attach
                // it to that layer.
                if (layer_id > -1)
                    objbetreff.LayerId = layer_id;
                // Two bold 11-point paragraphs: first the reminder subject, then the invoice
                // subject with " vom " and the invoice date.
                var parabetreff = new Paragraph(objbetreff.Paragraphs) { Contents = "Mahnung.Betreff" };
                parabetreff.Font.Default = "False";
                parabetreff.Font.Bold = "True";
                parabetreff.Font.Size = "11";

                var paradatum = new Paragraph(objbetreff.Paragraphs) { Contents = "Betreff + \" vom \" + Mahnung.Rechnungsdatum" };
                paradatum.Font.Default = "False";
                paradatum.Font.Bold = "True";
                paradatum.Font.Size = "11";


            }

            // Artikelliste gets "not DokumentTyp.Mahnung", so the product table does not print on
            // a reminder. The reminder container takes its place.
            for (var i = 0; i < proj.Objects.Count; ++i)
            {
                var obj = proj.Objects[i];
                if (obj is ObjectReportContainer && ((ObjectReportContainer)obj).Name == "Artikelliste")
                {
                    ((ObjectReportContainer)obj).Condition = "not DokumentTyp.Mahnung";
                }
            }


            //sem sads mit dokumentennummer und rechnungsbetreff

            for (var i = 0; i < proj.Objects.Count; ++i)
            {
                // The document number and the invoice number get the same condition as
                // Artikelliste, so they are hidden on reminders.
                var obj = proj.Objects[i];
                if (obj is ObjectText && ((ObjectText)obj).Name == "Dokument-Nummer")
                {
                    ((ObjectText)obj).Condition = "not DokumentTyp.Mahnung";
                }
            }


            for (var i = 0; i < proj.Objects.Count; ++i)
            {
                var obj = proj.Objects[i];
                if (obj is ObjectText && ((ObjectText)obj).Name == "Rechnungsnummer")
                {
                    ((ObjectText)obj).Condition = "not DokumentTyp.Mahnung";
                }
            }


            return true;
        }


        /// <summary>
        /// Returns false without changing anything if a report container named Mahnung already
        /// exists. Otherwise it builds one reminder table with a header for the intro text, a
        /// header and data line for past payments, and footer lines for the amounts, the due date
        /// and the payment terms.
        /// </summary>
        public static bool create_reminder_table(ProjectList proj, int layer_id)
        {
            bool AlreadyUpdated = false;

            for (var i = 0; i < proj.Objects.Count; ++i)
            {
                var obj = proj.Objects[i];
                if (obj is ObjectReportContainer && ((ObjectReportContainer)obj).Name == "Mahnung")
                {
                    return false;
                }
            }



            if (!AlreadyUpdated)
            {
                // The container spans Top 115000 to 260000, its Top plus its Height of 145000. It
                // is 176000 wide, the same width as the full-width fields inside it.
                var rc = new ObjectReportContainer(proj.Objects);
                rc.Name = "Mahnung";
                rc.Position.Left = "18000";
                rc.Position.Top = "115000";
                rc.Position.Width = "176000";
                rc.Position.Height = "145000";

                rc.DefaultFont.Default = "False";
                rc.DefaultFont.Size = "11";



                // The container prints only on reminders, the reverse of the condition set on
                // Artikelliste.
                rc.Condition = "DokumentTyp.Mahnung";
                rc.Filling.Style = "0";


                if (layer_id > -1)
                    rc.LayerId = layer_id;


                var sit = new SubItemTable(rc.SubItems);
                // All four default frame lines are hidden, so only the content of the fields is
                // drawn.
                sit.DefaultFrame.Top.Line.Visible = "False";
                sit.DefaultFrame.Right.Line.Visible = "False";
                sit.DefaultFrame.Bottom.Line.Visible = "False";
                sit.DefaultFrame.Left.Line.Visible = "False";

                //VORTEXT
                var linevortext = new TableLineHeader(sit.Lines.Header);
                linevortext.Name = "Vortext";
                linevortext.ReservedSpace.Bottom = "5000";
                // The intro text field is RTF and spans the full 176000 width. The header line
                // reserves 5000 below it.
                var tdvortext = new TableFieldRtf(linevortext.Fields);
                tdvortext.Contents = "«Vortext»";
                tdvortext.Width = "176000";
                tdvortext.Filling.Style = "0";


                //bisherige zahlungen

                var linetitlepayment = new TableLineHeader(sit.Lines.Header);
                linetitlepayment.Name = "Bisherige Zahlungen";
                // The Cond expression gives False when SummeEingaenge is empty, so the "Bisherige
                // Zahlungen" title shows only when there are incoming payments.
                linetitlepayment.Condition = "Cond(Mahnung.SummeEingaenge = \"\",False,True)";
                var tdtitlepayment = new TableFieldText(linetitlepayment.Fields);
                tdtitlepayment.Contents = "\"Bisherige Zahlungen\"";
                tdtitlepayment.Width = "176000";
                tdtitlepayment.Filling.Style = "0";


                // One data line per payment, with date and amount. No widths are set on these two
                // fields.
                var linepayment = new TableLineData(sit.Lines.Data);
                linepayment.Name = "Bisherige Zahlungen";

                var tdpaydate = new TableFieldText(linepayment.Fields);
                tdpaydate.Contents = "Mahnung.EingangsDatum";
                tdpaydate.Filling.Style = "0";

                var tdpayamount = new TableFieldText(linepayment.Fields);
                tdpayamount.Contents = "Mahnung.EingangsBetrag";
                tdpayamount.Filling.Style = "0";
                tdpayamount.AlignmentHorizontal.Alignment = "2";

                //geldbetrag
                var lineamount = new TableLineFooter(sit.Lines.Footer);
                lineamount.Name = "Rechnungsbetrag";
                // Every amount footer reserves 100000 on the left. The title is 46000 wide, out of
                // the 76000 that remain of the 176000 width.
                lineamount.ReservedSpace.Left = "100000";
                var tdamounttitle = new TableFieldText(lineamount.Fields);
                tdamounttitle.Contents = "\"Rechnungsbetrag\"";
                tdamounttitle.Width = "46000";
                tdamounttitle.Filling.Style = "0";
                var tdamountourvalue = new TableFieldText(lineamount.Fields);
                tdamountourvalue.Contents = "Waehrung + \" \" + Mahnung.Rechnungsbetrag";
                tdamountourvalue.Filling.Style = "0";
                tdamountourvalue.AlignmentHorizontal.Alignment = "2";

                //geldsumme
                var linesumofmoney = new TableLineFooter(sit.Lines.Footer);
                linesumofmoney.Name = "Summe Eingänge";
                linesumofmoney.ReservedSpace.Left = "100000";

                var tdsumofmoneytitle = new TableFieldText(linesumofmoney.Fields);
                tdsumofmoneytitle.Contents = "\"Summe Eingänge\"";
                tdsumofmoneytitle.Width = "46000";
                tdsumofmoneytitle.Filling.Style = "0";


                var tdsumofmoneyourvalue = new TableFieldText(linesumofmoney.Fields);
                tdsumofmoneyourvalue.Contents = "Waehrung + \" \" + Mahnung.SummeEingaenge";
                tdsumofmoneyourvalue.Filling.Style = "0";
                tdsumofmoneyourvalue.AlignmentHorizontal.Alignment = "2";


                //offener Betrag
                var lineendamount = new TableLineFooter(sit.Lines.Footer);
                lineendamount.Name = "Offener Betrag";
                lineendamount.ReservedSpace.Left = "100000";
                // Offener Betrag and Offene Forderung each reserve 5000 below, setting them apart
                // from the line after them.
                lineendamount.ReservedSpace.Bottom = "5000";
                var tdendamounttitle = new TableFieldText(lineendamount.Fields);
                tdendamounttitle.Contents = "\"Offener Betrag\"";
                tdendamounttitle.Width = "46000";
                tdendamounttitle.Filling.Style = "0";


                var tdendamountourvalue = new TableFieldText(lineendamount.Fields);
                tdendamountourvalue.Contents = "Waehrung + \" \" + Mahnung.OffenerBetrag";
                tdendamountourvalue.Filling.Style = "0";
                tdendamountourvalue.AlignmentHorizontal.Alignment = "2";


                //Mahnspesen
                var linereminderfee = new TableLineFooter(sit.Lines.Footer);
                linereminderfee.Name = "Mahnspesen";
                linereminderfee.ReservedSpace.Left = "100000";

                var tdlinereminderfeetitle = new TableFieldText(linereminderfee.Fields);
                tdlinereminderfeetitle.Contents = "\"Mahnspesen\"";
                tdlinereminderfeetitle.Width = "46000";
                tdlinereminderfeetitle.Filling.Style = "0";


                var tdlinereminderfeeourvalue = new TableFieldText(linereminderfee.Fields);
                tdlinereminderfeeourvalue.Contents = "Waehrung + \" \" + Mahnung.Mahnspesen";
                tdlinereminderfeeourvalue.Filling.Style = "0";
                tdlinereminderfeeourvalue.AlignmentHorizontal.Alignment = "2";


                //verzigszinsen
                var linedelayintrest = new TableLineFooter(sit.Lines.Footer);
                linedelayintrest.Name = "Verzugszinsen";
                linedelayintrest.ReservedSpace.Left = "100000";

                var tdlinedelayintresttitle = new TableFieldText(linedelayintrest.Fields);
                tdlinedelayintresttitle.Contents = "\"Verzugszinsen\"";
                tdlinedelayintresttitle.Width = "46000";
                tdlinedelayintresttitle.Filling.Style = "0";


                var tdlinedelayintrestourvalue = new TableFieldText(linedelayintrest.Fields);
                tdlinedelayintrestourvalue.Contents = "Waehrung + \" \" + Mahnung.Verzugszinsen";
                tdlinedelayintrestourvalue.Filling.Style = "0";
                tdlinedelayintrestourvalue.AlignmentHorizontal.Alignment = "2";

                //offene Forderung
                var linedebt = new TableLineFooter(sit.Lines.Footer);
                linedebt.Name = "Offene Forderung";
                linedebt.ReservedSpace.Left = "100000";
                linedebt.ReservedSpace.Bottom = "5000";

                var tdlinedebttitle = new TableFieldText(linedebt.Fields);
                tdlinedebttitle.Contents = "\"Offene Forderung\"";
                tdlinedebttitle.Width = "46000";
                tdlinedebttitle.Filling.Style = "0";


                var tdlinedebttitleourvalue = new TableFieldText(linedebt.Fields);
                tdlinedebttitleourvalue.Contents = "Waehrung + \" \" + Mahnung.OffeneForderung";
                tdlinedebttitleourvalue.Filling.Style = "0";
                tdlinedebttitleourvalue.AlignmentHorizontal.Alignment = "2";


                //faelligkeit
                var linedednesstitle = new TableLineFooter(sit.Lines.Footer);
                linedednesstitle.Name = "Fälligkeitsdatum";
                // The due-date line prints only when FaelligkeitsDatum is not empty.
                linedednesstitle.Condition = "FaelligkeitsDatum<>\"\"";

                var tddednesstitle = new TableFieldText(linedednesstitle.Fields);
                tddednesstitle.Contents = "\"Fällig am: \" + FaelligkeitsDatum";
                tddednesstitle.Width = "176000";
                tddednesstitle.Filling.Style = "0";

                //bedingungen
                var linedednesscondition = new TableLineFooter(sit.Lines.Footer);
                linedednesscondition.Name = "Zahlungsbedingungen";


                // The payment terms are an RTF field spanning the full width, like the intro text.
                var tddednesscondition = new TableFieldRtf(linedednesscondition.Fields);
                tddednesscondition.Contents = "«Zahlungsbedingungen»";
                tddednesscondition.Width = "176000";
                tddednesscondition.Filling.Style = "0";

            }

            // Reached only when the container was newly added. The caller in CopyFiles ignores the
            // result.
            return true;
        }
        #endregion

    }
}
