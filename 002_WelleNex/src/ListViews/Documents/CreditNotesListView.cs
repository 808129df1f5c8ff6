/*
 * Shows the credit notes. The single instance is created on first access and wires the base list
 * to StaticTables.Gutschriften and the Gutschrift DAL. It uses a factory for a new note with
 * settings defaults and a copy constructor for the document the wizard edits.
 */
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Die Liste der Gutschriften.
    /// </summary>
    public class CreditNotesListView : DokumentListView<DokumentGutschrift>
    {
        private static CreditNotesListView _instance;

        private CreditNotesListView()
            : base(StaticTables.Gutschriften, DbModel.DAL.DokumentGutschrift.UpdateInsertDelete, () => new DokumentGutschrift(true), dokument => new DokumentGutschrift(dokument))
        {
        }

        public static CreditNotesListView Instance
        {
            get { return _instance ?? (_instance = new CreditNotesListView()); }
        }

        public DokumentGutschrift SelectedGutschrift
        {
            get { return Ausgewaehlt; }
            set { Ausgewaehlt = value; }
        }
    }
}
