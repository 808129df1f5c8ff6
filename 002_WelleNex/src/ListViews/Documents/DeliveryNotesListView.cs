using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Die Liste der Lieferscheine.
    /// </summary>
    public class DeliveryNotesListView : DokumentListView<DokumentLieferschein>
    {
        private static DeliveryNotesListView _instance;

        private DeliveryNotesListView()
            : base(StaticTables.Lieferscheine, DbModel.DAL.DokumentLieferschein.UpdateInsertDelete, () => new DokumentLieferschein(true), dokument => new DokumentLieferschein(dokument))
        {
        }

        public static DeliveryNotesListView Instance
        {
            get { return _instance ?? (_instance = new DeliveryNotesListView()); }
        }

        public DokumentLieferschein SelectedLieferschein
        {
            get { return Ausgewaehlt; }
            set { Ausgewaehlt = value; }
        }
    }
}
