using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;
using WelleNex.Wizard;
using WelleNex._Resources.Languages;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Die Liste einer Dokumentart: Neu und Öffnen starten den Assistenten, Löschen entfernt das
    /// gewählte Dokument, Übernehmen in macht aus ihm ein neues Dokument einer anderen Art.
    /// </summary>
    public abstract partial class DokumentListe : UserControl
    {
        private static readonly Type[] Arten = { typeof(DokumentAngebot), typeof(DokumentAuftrag), typeof(DokumentRechnung), typeof(DokumentLieferschein), typeof(DokumentGutschrift), typeof(DokumentBestellung) };

        protected DokumentListe()
        {
            InitializeComponent();
        }

        protected abstract void Neu();

        protected abstract void Oeffnen();

        protected abstract void Loeschen();

        private void ButtonNeu_Click(object sender, RoutedEventArgs e)
        {
            Neu();
        }

        private void ButtonOeffnen_Click(object sender, RoutedEventArgs e)
        {
            Oeffnen();
        }

        private void ListViewDokumente_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Oeffnen();
        }

        private void ButtonLoeschen_Click(object sender, RoutedEventArgs e)
        {
            Loeschen();
        }

        /// <summary>
        /// Bietet die anderen Dokumentarten an; die gewählte übernimmt das gewählte Dokument als
        /// neues Dokument in den Assistenten.
        /// </summary>
        private void ButtonUebernehmen_Click(object sender, RoutedEventArgs e)
        {
            var quelle = ListViewDokumente.SelectedItem as Dokument;
            if (quelle == null)
                return;

            var menue = new ContextMenu { PlacementTarget = ButtonUebernehmen, Placement = PlacementMode.Bottom };
            foreach (var art in Arten.Where(art => art != quelle.GetType()))
            {
                var ziel = art;
                var eintrag = new MenuItem { Header = ((Dokument)Activator.CreateInstance(art)).Typ };
                eintrag.Click += (o, args) => Uebernehmen(quelle, ziel);
                menue.Items.Add(eintrag);
            }
            menue.IsOpen = true;
        }

        private static void Uebernehmen(Dokument quelle, Type art)
        {
            ActionLog protokoll;
            var dokument = DokumentUebernahme.Uebernimm(quelle, art, out protokoll);
            WizardPage.Zeige(new BodyWizardViewModel(dokument) { CopyActionLog = protokoll });
        }

        /// <summary>
        /// Setzt vor die Spalten eine mit einem Auswahlkästchen, gebunden an die Eigenschaft (null zeigt
        /// es leer).
        /// </summary>
        protected void AuswahlSpalte(string eigenschaft)
        {
            var kaestchen = new FrameworkElementFactory(typeof(CheckBox));
            kaestchen.SetBinding(ToggleButton.IsCheckedProperty, new Binding(eigenschaft) { TargetNullValue = false });
            ((GridView)ListViewDokumente.View).Columns.Insert(0, new GridViewColumn { CellTemplate = new DataTemplate { VisualTree = kaestchen } });
        }

        /// <summary>
        /// Die Meldung, wenn die angehakten Dokumente mehr als einem Kunden gehören.
        /// </summary>
        protected static void MeldeMehrereKunden(string titel)
        {
            MessageBox.Show(Strings.SIE_HABEN_MEHR_ALS_EINEN_KUNDEN_AUSGEWAEHLT + Environment.NewLine + Strings.SAMMEL_UND_SCHLUSSRECHNUNGEN_DUERFEN_NUR_USW, titel);
        }
    }

    /// <summary>
    /// Die Liste über der im Speicher gehaltenen Tabelle der Dokumentart T. Gespeichert wird über
    /// Helper mit der DAL der Art.
    /// </summary>
    public abstract class DokumentListView<T> : DokumentListe where T : Dokument, new()
    {
        private readonly System.Func<T> _neuesDokument;
        private readonly System.Func<T, T> _kopie;

        /// <param name="tabelle">die Tabelle der Art in StaticTables</param>
        /// <param name="speichern">UpdateInsertDelete der DAL der Art</param>
        /// <param name="neuesDokument">ein neues Dokument mit den Vorgaben der Einstellungen</param>
        /// <param name="kopie">die Kopie eines Dokuments, die der Assistent bearbeitet</param>
        protected DokumentListView(StaticTable<T> tabelle, System.Func<T, int> speichern, System.Func<T> neuesDokument, System.Func<T, T> kopie)
        {
            _neuesDokument = neuesDokument;
            _kopie = kopie;
            Helper = new DokumentHelper(this, tabelle, speichern);
            Helper.Load();
        }

        public ListHelperClass<T> Helper { get; private set; }

        /// <summary>
        /// Das gewählte Dokument; null hebt die Auswahl auf.
        /// </summary>
        protected T Ausgewaehlt
        {
            get { return ListViewDokumente.SelectedItem as T; }
            set { ListViewDokumente.SelectedItem = value; }
        }

        protected override void Neu()
        {
            WizardPage.Zeige(new BodyWizardViewModel(_neuesDokument()));
        }

        /// <summary>
        /// Der Assistent bearbeitet eine Kopie mit frisch geladenen Positionen; das gewählte Dokument
        /// bleibt, bis gespeichert wird, wie es ist.
        /// </summary>
        protected override void Oeffnen()
        {
            var dokument = Ausgewaehlt;
            if (dokument == null)
                return;

            var kopie = _kopie(dokument);
            kopie.Positionen = null;
            WizardPage.Zeige(new BodyWizardViewModel(kopie, dokument));
        }

        protected override void Loeschen()
        {
            var dokument = Ausgewaehlt;
            if (dokument == null)
                return;

            if (MessageBox.Show(Strings.SOLL_DER_EINTRAG_WIRKLICH_GELOESCHT_WERDEN, Strings.WARNUNG, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                Helper.DoInsertUpdateDelete(dokument, ElementAction.Delete);
        }

        private class DokumentHelper : ListHelperClass<T>
        {
            private readonly System.Func<T, int> _speichern;

            public DokumentHelper(DokumentListView<T> instance, StaticTable<T> tabelle, System.Func<T, int> speichern) : base(tabelle)
            {
                Instance = instance;
                _speichern = speichern;
            }

            private DokumentListView<T> Liste
            {
                get { return (DokumentListView<T>) Instance; }
            }

            protected override Button GetRefreshButton()
            {
                return Liste.RefreshButton;
            }

            protected override TextBox GetSearchTextBox()
            {
                return Liste.TextBoxSearch;
            }

            protected override Button GetSearchButton()
            {
                return Liste.SearchButton;
            }

            protected override WellenexListView GetListView()
            {
                return Liste.ListViewDokumente;
            }

            protected override TextBlock GetCounterTextBlock()
            {
                return Liste.TextBlockAnzahl;
            }

            protected override ProgressBar GetProgressBar()
            {
                return Liste.ProgressBarLaden;
            }

            /// <summary>
            /// Die DAL vergibt beim Einfügen die Nummer und schreibt Positionen, Zahlungen und
            /// Protokolle; gelöscht wird mit dem Löschmerker.
            /// </summary>
            protected override void InsertUpdateDelete(T element, ElementAction action, T oldElement = null)
            {
                if (action == ElementAction.Delete)
                    element._DELETE = true;
                _speichern(element);
            }
        }
    }
}
