/*
 * Shows the purchase orders to suppliers. The single instance is created on first access and wires
 * the base list to StaticTables.Bestellungen and the Bestellung DAL. It uses a factory for a new
 * order with settings defaults and a copy constructor for the wizard's copy.
 */
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Die Liste der Bestellungen bei Lieferanten.
    /// </summary>
    public class OrdersListView : DokumentListView<DokumentBestellung>
    {
        private static OrdersListView _instance;

        private OrdersListView()
            : base(StaticTables.Bestellungen, DbModel.DAL.DokumentBestellung.UpdateInsertDelete, () => new DokumentBestellung(true), dokument => new DokumentBestellung(dokument))
        {
        }

        public static OrdersListView Instance
        {
            get { return _instance ?? (_instance = new OrdersListView()); }
        }

        public DokumentBestellung SelectedBestellung
        {
            get { return Ausgewaehlt; }
            set { Ausgewaehlt = value; }
        }
    }
}
