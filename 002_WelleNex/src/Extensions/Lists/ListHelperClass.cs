using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Extensions.Lists
{
    /// <summary>
    /// Führt eine Listenansicht über einer im Speicher gehaltenen Tabelle: zeigt ihre Einträge,
    /// filtert sie mit dem Suchtext (Suchknopf oder Enter im Suchfeld), lädt sie mit dem
    /// Aktualisieren-Knopf neu und übernimmt gespeicherte Änderungen in die Liste. Die Ansicht
    /// nennt ihre Steuerelemente über die Get...-Methoden; fehlt eines (null), entfällt sein Teil.
    /// </summary>
    public abstract class ListHelperClass<T> where T : Tabelleneintrag, new()
    {
        private readonly StaticTable<T> _table;

        private ListCollectionView _ansicht;

        private string _suchtext = "";

        protected ListHelperClass(StaticTable<T> table)
        {
            _table = table;
        }

        /// <summary>
        /// Die Ansicht, deren Steuerelemente die Get...-Methoden liefern.
        /// </summary>
        protected object Instance { get; set; }

        protected abstract Button GetRefreshButton();

        protected abstract TextBox GetSearchTextBox();

        protected abstract Button GetSearchButton();

        protected abstract WellenexListView GetListView();

        protected abstract TextBlock GetCounterTextBlock();

        protected abstract ProgressBar GetProgressBar();

        /// <summary>
        /// Speichert die Änderung in der Datenbank.
        /// </summary>
        protected abstract void InsertUpdateDelete(T element, ElementAction action, T oldElement = null);

        /// <summary>
        /// Verbindet die Steuerelemente und füllt die Liste; einmal nach InitializeComponent der Ansicht.
        /// </summary>
        public void Load()
        {
            _ansicht = new ListCollectionView(_table.Collection)
            {
                Filter = eintrag => ListenSuche.Passt(eintrag, _suchtext)
            };
            GetListView().ItemsSource = _ansicht;

            var suchButton = GetSearchButton();
            if (suchButton != null)
            {
                suchButton.Click += (sender, e) => Suche();
            }

            var suchBox = GetSearchTextBox();
            if (suchBox != null)
            {
                suchBox.KeyDown += (sender, e) =>
                {
                    if (e.Key == Key.Enter)
                    {
                        Suche();
                    }
                };
            }

            var refreshButton = GetRefreshButton();
            if (refreshButton != null)
            {
                refreshButton.Click += (sender, e) => Refresh();
            }

            ZeigeAnzahl();
        }

        /// <summary>
        /// Lädt die Tabelle neu, wenn sie sich in der Datenbank geändert hat; der Fortschrittsbalken
        /// läuft, solange geladen wird.
        /// </summary>
        public void Refresh()
        {
            var fortschritt = GetProgressBar();
            if (fortschritt == null)
            {
                LadeNeu();
                return;
            }

            fortschritt.IsIndeterminate = true;
            fortschritt.Visibility = Visibility.Visible;
            // Erst nach dem Zeichnen laden, damit der Balken zu sehen ist
            fortschritt.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                LadeNeu();
                fortschritt.Visibility = Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// Speichert die Änderung eines Eintrags und übernimmt sie in die Liste.
        /// </summary>
        public void DoInsertUpdateDelete(T element, ElementAction action, T oldElement = null)
        {
            InsertUpdateDelete(element, action, oldElement);
            ListenSuche.Uebernehme(_table.Collection, element, action, oldElement);
            ZeigeAnzahl();
        }

        private void Suche()
        {
            var suchBox = GetSearchTextBox();
            _suchtext = suchBox == null ? "" : suchBox.Text;
            if (_ansicht != null)
            {
                _ansicht.Refresh();
            }
            ZeigeAnzahl();
        }

        private void LadeNeu()
        {
            _table.Refresh();
            ZeigeAnzahl();
        }

        // Der Zähler zeigt, wie viele Einträge der Filter durchlässt
        private void ZeigeAnzahl()
        {
            var zaehler = GetCounterTextBlock();
            if (zaehler != null && _ansicht != null)
            {
                zaehler.Text = _ansicht.Count.ToString();
            }
        }
    }
}
