/*
 * Builds the article list page once, as a single shared instance, and hands it to a ProductHelper
 * that works on the in-memory product table. The helper reaches the page's controls through the
 * Get overrides: the refresh and search buttons, the search box, the list, the counter and the
 * progress bar. It writes inserts, updates and deletes through to the data layer. Callers use
 * Instance and Helper; Products returns what the list currently shows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;

namespace WelleNex.ListViews.Products
{
    /// <summary>
    /// Die Seite der Artikelliste: oben die Leiste TopListView, darunter die Artikel, die der
    /// Helper aus der im Speicher gehaltenen Tabelle füllt, filtert und aktuell hält.
    /// </summary>
    public partial class ListView
    {
        /// <summary>
        /// Runs once, on the first use of the ListView type. Instance must exist before the helper
        /// is built, because the helper is given that instance.
        /// </summary>
        static ListView()
        {
            Instance = new ListView();
            // Load liest die Steuerelemente der Ansicht, darum erst nach InitializeComponent
            Helper = new ProductHelper(Instance);
            Helper.Load();
        }

        private ListView()
        {
            InitializeComponent();
        }

        public static ListView Instance { get; private set; }

        public static ListHelperClass<Product> Helper { get; private set; }

        /// <summary>
        /// Die Artikel, wie die Liste sie zeigt (mit dem Filter der Suche).
        /// </summary>
        public IEnumerable<Product> Products
        {
            // Copies the list's current items into a new list, so callers get a snapshot and not
            // the live item collection.
            get { return ListViewProdukte.Items.Cast<Product>().ToList(); }
        }

        private void ListViewProdukte_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Doppelklick öffnet den Artikel wie die Schaltfläche Öffnen
            if (ListViewProdukte.SelectedItem != null)
            {
                // TopListView.Instance is the command target, so the Open handler found from there
                // receives the selected article as its parameter. Nothing happens when no row is
                // selected.
                ApplicationCommands.Open.Execute(ListViewProdukte.SelectedItem, TopListView.Instance);
            }
        }

        #region Nested type: ProductHelper

        public class ProductHelper : ListHelperClass<Product>
        {
            /// <summary>
            /// The in-memory product table is the helper's data source; the view is stored so the
            /// getters below can cast it back to ListView.
            /// </summary>
            public ProductHelper(ListView instance) : base(StaticTables.Products)
            {
                Instance = instance;
            }

            protected override Button GetRefreshButton()
            {
                return ((ListView) Instance).ButtonAktualisieren;
            }

            protected override TextBox GetSearchTextBox()
            {
                return ((ListView) Instance).TextBoxSuche;
            }

            protected override Button GetSearchButton()
            {
                return ((ListView) Instance).ButtonSuche;
            }

            protected override WellenexListView GetListView()
            {
                return ((ListView) Instance).ListViewProdukte;
            }

            protected override TextBlock GetCounterTextBlock()
            {
                return ((ListView) Instance).TextBlockAnzahl;
            }

            protected override ProgressBar GetProgressBar()
            {
                return ((ListView) Instance).ProgressBarLaden;
            }

            /// <summary>
            /// Insert and Update share one data-layer call, Delete has its own, and any other
            /// action writes nothing.
            /// </summary>
            protected override void InsertUpdateDelete(Product element, ElementAction action,
                Product oldElement = null)
            {
                switch (action)
                {
                    case ElementAction.Insert:
                    case ElementAction.Update:
                        DbModel.DAL.Product.UpdateInsertDeleteMitPreisen(element);
                        break;
                    case ElementAction.Delete:
                        DbModel.DAL.Product.Delete(element);
                        break;
                }
            }
        }

        #endregion
    }
}
