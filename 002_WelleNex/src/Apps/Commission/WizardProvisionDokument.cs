/*
 * Lets the user attach commission entries for employees to the invoice in the wizard's document,
 * remove them, and either save or discard the changes before going back to the last wizard step.
 * Add and Remove change the shared static commission collection at once, so the grid shows them
 * right away. They also record each change in two local lists. Revert uses those lists to undo the
 * in-memory changes, while Save writes them to the database. After Add or Remove, Provisionen must
 * be refreshed so the view picks up the new state of the shared collection.
 */
using System.Linq;
using WelleNex.InfoModel;

namespace WelleNex.Apps.Commission
{
    public class WizardProvisionDokument : ViewModelBase
    {
        /// <summary>
        /// Wizard that owns the document; its NewDocument.ID is the key for every entry shown or
        /// created here.
        /// </summary>
        private readonly WelleNex.Wizard.BodyWizardViewModel _viewModel;
        /// <summary>
        /// Filtered view over the shared collection, holding only this document's entries with
        /// ProvisionTyp 0.
        /// </summary>
        private System.ComponentModel.ICollectionView _provisionen;
        /// <summary>
        /// Entries created in this step and not yet persisted; Revert takes them back out of the
        /// shared collection and Save inserts them.
        /// </summary>
        private readonly System.Collections.Generic.List<WelleNex.DbModel.TableDescription.Provision> _addedProvisionen = new System.Collections.Generic.List<WelleNex.DbModel.TableDescription.Provision>();

        /// <summary>
        /// Base that Add passes to ProvisionBerechnung; defaults to the contribution margin rather
        /// than the invoice total.
        /// </summary>
        private  ProvisionDokumentTyp _provisionDokumentTyp = ProvisionDokumentTyp.Deckungsbeitrag;

        private WelleNex.DbModel.TableDescription.Employee _selectedEmployee;
        private decimal _selectedProvisionInProzent;
        /// <summary>
        /// Entries removed in this step; Save deletes every one of them, and Revert restores only
        /// those that already have a database ID.
        /// </summary>
        private System.Collections.Generic.List<WelleNex.DbModel.TableDescription.Provision> _deleteList = new System.Collections.Generic.List<WelleNex.DbModel.TableDescription.Provision>();

        public WizardProvisionDokument(WelleNex.Wizard.BodyWizardViewModel viewModel)
        {
            _viewModel = viewModel;
            // The LINQ filter is deferred, so each Provisionen.Refresh re-runs it against the
            // current contents of the shared collection and the current document ID.
            Provisionen = System.Windows.Data.CollectionViewSource.GetDefaultView(WelleNex.DbModel.StaticTables.Provisionen.Collection.Where(prov => prov.ID_DokumentRechnung == _viewModel.NewDocument.ID && prov.ProvisionTyp == 0));

            Init();


            // Add is enabled only when an employee is selected; the other commands are always
            // enabled.
            AddCommand = new RelayCommand(AddExecute, AddCanExecute);
            RevertCommand = new RelayCommand(Revert);
            SaveCommand = new RelayCommand(Save);
            RemoveCommand = new RelayCommand(Remove);
        }

        public ProvisionDokumentTyp ProvisionDokumentTyp
        {
            get { return _provisionDokumentTyp; }
            set
            {
                if (value == _provisionDokumentTyp) return;
                _provisionDokumentTyp = value;
                OnPropertyChanged("ProvisionDokumentTyp");
            }
        }

        public System.Windows.Input.ICommand AddCommand
        {
            get; 
            private set;
        }
        public System.Windows.Input.ICommand RemoveCommand
        {
            get; 
            private set;
        }

        public System.Windows.Input.ICommand RevertCommand { get; private set; }

        public System.Windows.Input.ICommand SaveCommand { get; private set; }

        /// <summary>
        /// Label text for the contribution-margin option. It returns the raw template when no
        /// document exists, so the placeholders stay unfilled.
        /// </summary>
        public string BerechnetAufDeckungsbeitrag 
        {
            get
            {

                if (_viewModel.NewDocument == null)
                {
                    return WelleNex._Resources.Languages.Strings.BERECHNET_AUF_DEN_DECKUNGSBEITRAG_X_Y;
                }
                // Margin is the net total without shipping minus every position's purchase total.
                // For example, 1000 net and 600 purchase gives 400.
                var beitrag = _viewModel.NewDocument.SummeNettoOhneVersand - _viewModel.NewDocument.Positionen.Sum(pos => pos.SummeEinkauf);

                // Fills the template with the configured currency and the margin in "N" format for
                // the bound culture, e.g. 400 becomes "400.00" under en-US.
                return string.Format(WelleNex._Resources.Languages.Strings.BERECHNET_AUF_DEN_DECKUNGSBEITRAG_X_Y, WelleNex.Einstellungen.Settings.Instance.Waehrung, beitrag.ToString("N", CultureBindingHelper.CurrentCulture));
            }
        }
        /// <summary>
        /// Label for the invoice-total option; same null handling as the margin label, but it uses
        /// the net total without shipping unchanged.
        /// </summary>
        public string BerechneAufRechnungssumme
        {
            get
            {
                if (_viewModel.NewDocument == null)
                {
                    return WelleNex._Resources.Languages.Strings.BERECHNET_AUF_DIE_RECHNUNGSSUMME_X_Y;
                }
                var beitrag = _viewModel.NewDocument.SummeNettoOhneVersand;
                return string.Format(WelleNex._Resources.Languages.Strings.BERECHNET_AUF_DIE_RECHNUNGSSUMME_X_Y, WelleNex.Einstellungen.Settings.Instance.Waehrung, beitrag.ToString("N", CultureBindingHelper.CurrentCulture));
            }
        }

        public decimal SelectedProvisionInProzent
        {
            get { return _selectedProvisionInProzent; }
            set
            {
                if (value == _selectedProvisionInProzent) return;
                _selectedProvisionInProzent = value;
                OnPropertyChanged("SelectedProvisionInProzent");
            }
        }

        public WelleNex.DbModel.TableDescription.Employee SelectedEmployee
        {
            get { return _selectedEmployee; }
            set
            {
                if (Equals(value, _selectedEmployee)) return;
                _selectedEmployee = value;
                OnPropertyChanged("SelectedEmployee");
            }
        }

        public System.ComponentModel.ICollectionView Provisionen
        {
            get { return _provisionen; }
            private set
            {
                if (Equals(value, _provisionen)) return;
                _provisionen = value;
                OnPropertyChanged("Provisionen");
            }
        }

        /// <summary>
        /// Takes the entry out of both the added list and the shared collection. It queues the
        /// entry for deletion whether or not it was ever stored.
        /// </summary>
        private void Remove(object obj)
        {
            var prov = (WelleNex.DbModel.TableDescription.Provision)obj;

            _addedProvisionen.Remove(prov);
            WelleNex.DbModel.StaticTables.Provisionen.Collection.Remove(prov);

            DeleteList.Add(prov);
            // Needed because the view wraps a query and not an observable list, so it does not
            // notice the removal by itself.
            Provisionen.Refresh();
        }

        private System.Collections.Generic.List<WelleNex.DbModel.TableDescription.Provision> DeleteList
        {
            get { return _deleteList; }
            set { _deleteList = value; }
        }

        private bool AddCanExecute(object o)
        {
            return (SelectedEmployee != null);
        }

        /// <summary>
        /// Builds a document-level entry: a position ID of -1 ties it to no single line. The amount
        /// is computed once here from the current percent and base type, so later changes to either
        /// do not affect entries already added.
        /// </summary>
        private void AddExecute(object o)
        {
            var provision = new WelleNex.DbModel.TableDescription.Provision
            {
                ID_DokumentRechnung = _viewModel.NewDocument.ID,
                ID_DokumentRechnungPosition = -1,
                Prozent = SelectedProvisionInProzent,
                ID_Employee = SelectedEmployee.ID,
                Verrechnungsdatum = System.DateTime.Now,
                Provisionsbetrag = ProvisionBerechnung.Provisionsbetrag(_viewModel.NewDocument, SelectedProvisionInProzent, ProvisionDokumentTyp),
                ProvisionTyp = 0
            };

            _addedProvisionen.Add(provision);
            // Adding to the shared collection lets the filtered view show the entry before it is
            // saved.
            WelleNex.DbModel.StaticTables.Provisionen.Collection.Add(provision);

            Provisionen.Refresh();
        }

        /// <summary>
        /// Entries added in this step are taken out of the shared collection before leaving, and
        /// stored entries removed in this step are put back.
        /// </summary>
        public void Revert(object o)
        {
            foreach (var provision in _addedProvisionen)
            { 
                WelleNex.DbModel.StaticTables.Provisionen.Collection.Remove(provision);
            }
            // Nur gespeicherte (ID > 0); in diesem Schritt hinzugefügte und wieder entfernte bleiben weg.
            foreach (var provision in DeleteList.Where(p => p.ID > 0))
            {
                WelleNex.DbModel.StaticTables.Provisionen.Collection.Add(provision);
            }

            // Leaves the step without touching the database; only in-memory state is rolled back.
            _viewModel.SwitchContent(Wizard.BodyWizardViewContent.Letzte);
        }

        /// <summary>
        /// Persists additions first and then deletions, then refreshes the wizard view for the
        /// document and returns to the last wizard step.
        /// </summary>
        public void Save(object o)
        {
            if (_addedProvisionen != null)
            {
                foreach (var provision in _addedProvisionen)
                {
                    WelleNex.DbModel.DAL.Provision.UpdateInsertDelete(provision);
                }
            }

            if (DeleteList != null)
            {
                foreach (var provision in DeleteList)
                {
                    WelleNex.DbModel.DAL.Provision.Delete(provision);
                }
            }

            // Refreshes the wizard view so it reflects the stored commissions for the document.
            _viewModel.WizardView.Refresh(_viewModel.NewDocument, true);
            _viewModel.SwitchContent(WelleNex.Wizard.BodyWizardViewContent.Letzte);
        }
        /// <summary>
        /// Supplies two fixed sample entries and a 5.555 percent preset in place of the live query,
        /// so a layout can be shown without a document.
        /// </summary>
        protected override void InitDesigner()
        {
            Provisionen = System.Windows.Data.CollectionViewSource.GetDefaultView(new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Provision>
            {
                new WelleNex.DbModel.TableDescription.Provision{Prozent=1, Provisionsbetrag=2},
                new WelleNex.DbModel.TableDescription.Provision{Prozent=2, Provisionsbetrag=3},
            });
            SelectedProvisionInProzent = 5.555M;
        }

        protected override void InitProduction()
        {

        }
    }
}
