using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex.Einstellungen;
using WelleNex._Resources.Languages;

namespace WelleNex.DbModel.DAL
{
    using Settings = WelleNex.Einstellungen.Settings;

    /// <summary>
    /// Data access layer für Carrier
    /// </summary>
    public static class Carrier
    {
        /// <summary>
        /// Tabellenkennung
        /// </summary>
        private static readonly DalTable<TableDescription.Carrier> table =
            new DalTable<TableDescription.Carrier>("Carrier");

        /// <summary>
        /// Prüfsumme der gesamten Tabelle
        /// </summary>
        /// <returns>Prüfsumme</returns>
        public static long Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// Holt alle Datensätze, die bei id höher als das Argument sind.
        /// </summary>
        /// <param name="id">Carrier ID</param>
        /// <returns>Daten</returns>
        public static ObservableCollection<TableDescription.Carrier> GetHigherIdThan(int id)
        {
            return table.Get("ID > " + id);
        }

        /// <summary>
        /// Gibt die Daten als DataTable zurück.
        /// </summary>
        /// <returns>Datentabelle</returns>
        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        /// <summary>
        /// Liest alle Datensätze der Spediteure
        /// </summary>
        /// <returns>Liste der Daten</returns>
        public static ObservableCollection<TableDescription.Carrier> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Löscht einen Spediteur
        /// </summary>
        /// <param name="carrier">Der zu löschende Spediteur</param>
        public static void Delete(TableDescription.Carrier carrier)
        {
            carrier._DELETE = true;
            UpdateInsertDelete(carrier);
        }

        /// <summary>
        /// Liest die Datensätze mit der angegebenen ID
        /// </summary>
        /// <param name="id">Carrier ID</param>
        /// <returns>Daten</returns>
        public static ObservableCollection<TableDescription.Carrier> Get(int id)
        {
            // Yields a collection; First and GetOne reduce it to one carrier.
            return table.Get(" ID = " + id);
        }

        /// <summary>
        /// Funktion prüft, welche Aktion mit der Position ausgeführt werden soll
        /// Update / Insert / Delete
        /// </summary>
        /// <param name="carrier">Carrier, der überprüft werden soll</param>
        /// <returns>Berechnete ID</returns>
        public static int UpdateInsertDelete(TableDescription.Carrier carrier)
        {
            // Null yields 0; no contacts are touched.
            if (carrier == null)
            {
                return 0;
            }
            // Only, if new dataset
            if (carrier.ID == 0)
            {
                // Only new carriers (ID 0) go through the number check, which may ask the user and
                // change the numbering setting.
                CarrierNumberCheck(carrier);
            }
            // The stored version is loaded to find contacts that were removed from the list since
            // it was read.
            var oldCarrier = First(carrier.ID);
            if (oldCarrier != null)
            {
                // Stored contacts whose ID is absent from the new list are deleted. With stored
                // {3, 5} and new {5, 0}, contact 3 is deleted. A new contact with ID 0 never
                // matches a stored ID.
                foreach (
                    var deletedposition in
                        oldCarrier.Ansprechpartner.Where(
                            altePosition => carrier.Ansprechpartner.All(neuePosition => neuePosition.ID != altePosition.ID)))
                {
                    deletedposition._DELETE = true;
                    Ansprechpartner.UpdateInsertDelete(deletedposition);
                }
            }
            // The carrier is written before its contacts so that a new carrier has its ID when the
            // contacts are linked to it.
            carrier.ID = table.UpdateInsertDelete(carrier);
            // Null entries in the contact list are skipped.
            foreach (var position in carrier.Ansprechpartner.Where(position => position != null))
            {
                position.ID_Carrier = carrier.ID;
                // Mit dem Spediteur werden auch seine Ansprechpartner gelöscht
                position._DELETE |= carrier._DELETE;
                // The |= keeps a deletion flag that was already set on the contact.
                Ansprechpartner.UpdateInsertDelete(position);
            }

            // The carrier is written again after its contacts; the ID from this write is the
            // method's result.
            return table.UpdateInsertDelete(carrier);
        }

        /// <summary>
        /// Returns the first matching row or null. Unlike GetOne, it does not throw when several
        /// rows match.
        /// </summary>
        public static TableDescription.Carrier First(int id)
        {
            ObservableCollection<TableDescription.Carrier> carriers = Get(id);
            TableDescription.Carrier spediteur = null;
            if (carriers.Count > 0)
            {
                spediteur = carriers[0];
            }
            return spediteur;
        }

        /// <summary>
        /// Liest einen Datensatz
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>Datensatz</returns>
        public static TableDescription.Carrier GetOne(int id)
        {
            return
                table.Get("ID = " + id).SingleOrDefault();
        }

        /// <summary>
        /// Pefüt schon vorher, ob die Nummerierung stimmt.
        /// Wenn sich das Nummernsystem geändert haben sollte, dann wird der Benutzer gefragt, ob
        /// er die neue Nummer übernehmen will.
        /// Wenn ja, dann wird die Einstellung auf die neue Nummer geändert.
        /// </summary>
        /// <param name="carrier"></param>
        private static void CarrierNumberCheck(TableDescription.Carrier carrier)
        {
            // Damit wird garantiert, dass das Nummernsystem dem neusten Stand entspricht
            Settings.Instance.RefreshNummern();

            // newCarrierNumber is what Increment yields from the stored number setting, the number
            // the system expects next.
            var CarrierSourceNumber = new Hochzaehlen(Settings.Instance.SpediteursnummerNn);
            var newCarrierNumber = CarrierSourceNumber.Increment();

            //Wenn die erstellte Nummer sich von der des Settings-Eintrages unterscheidet:
            if (carrier.Nummer.Value != newCarrierNumber)
            {
                // The message shows examples of the entered numbering and the expected one.
                var message = Hochzaehlen.GetMessageBoxTextWithExamples(carrier.Nummer.Value, newCarrierNumber);
                MessageBoxResult result = MessageBox.Show(message, Strings.NUMMERNSYSTEM_HAT_SICH_GEAENDERT,
                    MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    Settings.Instance.SpediteursnummerNn = new Hochzaehlen(carrier.Nummer.Value).SourceString;

                }
            }
            else
            {
                // The numbers match, so the setting follows this carrier's number and the next new
                // carrier continues from it.
                Settings.Instance.SpediteursnummerNn = new Hochzaehlen(carrier.Nummer.Value).SourceString;
            }
        }
    }
}
