/*
 * Keeps selected database tables in memory as shared observable collections, with one StaticTable
 * per table held in the static fields of StaticTables. Reading Collection reloads only when the
 * active database file path differs from the one last loaded. Changes inside the same database
 * show up only after an explicit Refresh, which rereads all rows when the table checksum or the
 * path has changed. Refresh empties and refills the same collection instance, so anyone holding or
 * binding to it sees the new rows.
 */
using System.Collections.ObjectModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.FileUtility;

namespace WelleNex.DbModel
{
    /// <summary>
    /// Eine im Speicher gehaltene Tabelle der aktuellen Datenbank: beim ersten Zugriff geladen,
    /// mit Refresh neu, und neu, sobald eine andere Datenbank (ein anderer Mandant) gilt.
    /// </summary>
    public class StaticTable<T> where T : Tabelleneintrag, new()
    {
        private readonly DAL.DalTable<T> _table;

        private readonly ObservableCollection<T> _collection = new ObservableCollection<T>();

        /// <summary>
        /// Checksum of the table at the last load; Refresh compares against it to skip rereading an
        /// unchanged table.
        /// </summary>
        private long? _checksum;

        /// <summary>
        /// Absolute path of the database file the rows came from, null before the first load.
        /// </summary>
        private string _datenbank;

        public StaticTable(string tableName)
        {
            _table = new DAL.DalTable<T>(tableName);
        }

        public ObservableCollection<T> Collection
        {
            get
            {
                // Switching to another database forces a reload here, but writes to the current
                // database are not detected; they need Refresh.
                if (_datenbank != Paths.DatabaseDatei.AbsoluterPfad)
                    Refresh();
                return _collection;
            }
        }

        /// <summary>
        /// Lädt die Tabelle neu, wenn sie sich seit dem letzten Laden geändert hat.
        /// </summary>
        /// <returns>Ob neu geladen wurde</returns>
        public bool Refresh()
        {
            // This is computed on every Refresh call, so even a refresh that reloads nothing
            // queries the database.
            var checksum = _table.Checksum();
            // Both must match, because tables in two different databases can have the same
            // checksum, so the path is checked as well.
            if (checksum == _checksum && _datenbank == Paths.DatabaseDatei.AbsoluterPfad)
                return false;

            _checksum = checksum;
            _datenbank = Paths.DatabaseDatei.AbsoluterPfad;
            // Clearing and refilling the readonly collection, instead of assigning a new one,
            // keeps existing references and bindings valid.
            _collection.Clear();
            foreach (var zeile in _table.Get(""))
                _collection.Add(zeile);
            return true;
        }
    }

    /// <summary>
    /// Die Tabellen, die das Programm im Speicher hält.
    /// </summary>
    public static class StaticTables
    {
        /// <summary>
        /// These are created when the type is initialized, but no rows are loaded then; each table
        /// is read on its first Collection access or Refresh.
        /// </summary>
        public static readonly StaticTable<Product> Products = new StaticTable<Product>("Product");
        public static readonly StaticTable<ProductPrice> ProductPrices = new StaticTable<ProductPrice>("ProductPrice");
        public static readonly StaticTable<ProductMovement> ProductMovements = new StaticTable<ProductMovement>("ProductMovement");
        public static readonly StaticTable<ActionLog> Actionlog = new StaticTable<ActionLog>("ActionLog");
        public static readonly StaticTable<DatensatzInformation> DatensatzInformationen = new StaticTable<DatensatzInformation>("DatensatzInformation");
        public static readonly StaticTable<Payment> Payments = new StaticTable<Payment>("Payment");
        public static readonly StaticTable<FibuUebertragung> FibuUebertragung = new StaticTable<FibuUebertragung>("FibuUebertragung");
        public static readonly StaticTable<DokumentRechnungWiederholung> DokumentRechnungWiederholung = new StaticTable<DokumentRechnungWiederholung>("DokumentRechnungWiederholung");
        public static readonly StaticTable<Mahnung> PaymentsReminderLogs = new StaticTable<Mahnung>("PayReminderLog");
        public static readonly StaticTable<DokumentRechnung> Rechnungen = new StaticTable<DokumentRechnung>("DokumentRechnung");
        public static readonly StaticTable<DokumentGutschrift> Gutschriften = new StaticTable<DokumentGutschrift>("DokumentGutschrift");
        public static readonly StaticTable<DokumentLieferschein> Lieferscheine = new StaticTable<DokumentLieferschein>("DokumentLieferschein");
        public static readonly StaticTable<DokumentBestellung> Bestellungen = new StaticTable<DokumentBestellung>("DokumentBestellung");
        public static readonly StaticTable<DokumentAuftrag> Auftraege = new StaticTable<DokumentAuftrag>("DokumentAuftrag");
        public static readonly StaticTable<DokumentAngebot> Angebote = new StaticTable<DokumentAngebot>("DokumentAngebot");
        public static readonly StaticTable<Customer> Customers = new StaticTable<Customer>("Customer");
        public static readonly StaticTable<Distributor> Distributors = new StaticTable<Distributor>("Distributor");
        public static readonly StaticTable<Carrier> Carriers = new StaticTable<Carrier>("Carrier");
        public static readonly StaticTable<Provision> Provisionen = new StaticTable<Provision>("Provision");
        public static readonly StaticTable<List> Lists = new StaticTable<List>("List");
        public static readonly StaticTable<KassenbuchEintrag> KassenbuchEintraege = new StaticTable<KassenbuchEintrag>("KassenbuchEintrag");
        public static readonly StaticTable<Employee> Employees = new StaticTable<Employee>("Employee");
    }
}
