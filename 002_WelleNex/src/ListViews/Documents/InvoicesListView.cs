using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Die Liste der Rechnungen.
    /// </summary>
    public class InvoicesListView : DokumentListView<DokumentRechnung>
    {
        private static InvoicesListView _instance;

        private InvoicesListView()
            : base(StaticTables.Rechnungen, DbModel.DAL.DokumentRechnung.UpdateInsertDelete, () => new DokumentRechnung(true), dokument => new DokumentRechnung(dokument))
        {
        }

        public static InvoicesListView Instance
        {
            get { return _instance ?? (_instance = new InvoicesListView()); }
        }

        public DokumentRechnung SelectedRechnung
        {
            get { return Ausgewaehlt; }
            set { Ausgewaehlt = value; }
        }
    }
}
