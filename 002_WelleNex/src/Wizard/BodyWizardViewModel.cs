/*
 * Runs the editing wizard for one document of the types DokumentRechnung, DokumentLieferschein,
 * DokumentAngebot, DokumentAuftrag, DokumentBestellung or DokumentGutschrift. It holds the
 * document being edited, swaps the step and sub-dialog controls shown in CurrentContent, and
 * writes the document on Save. The constructor keeps a clone of the incoming document as
 * _ausgangsDokument. Save compares stock-relevant quantities against that clone and, when they
 * differ and stock management is on, runs the stock-control dialog before dispatching on the
 * runtime type to the matching list view helper for insert or update. Sub-dialogs hand their
 * values back through the Set… methods, which recalculate totals, refresh the view and step back
 * with SwitchContent(Letzte).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelleNex.Apps.Cashbook;
using WelleNex.Common;
using WelleNex.Credentials;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;
using WelleNex.ListViews.Documents;
using WelleNex._Resources.Languages;

namespace WelleNex.Wizard
{
    using Settings = WelleNex.Einstellungen.Settings;

    /// <summary>
    /// One instance edits one document; callers attach to its cancel, save and customer-change
    /// notifications through the Subscribe/Unsubscribe method pairs.
    /// </summary>
    public class BodyWizardViewModel : ViewModelBase
    {
        #region Felder

        #region allgemeine Felder

        /// <summary>
        /// Static, so every instance of this view model shares one WizardView, created on first
        /// access of the WizardView property; a refresh from any instance reaches the same view.
        /// </summary>
        static WizardView _wizardView;
        /// <summary>
        /// The control currently shown; setting it through the property also re-raises the *Enabled
        /// flags, which disable the button of whichever sub-dialog is open.
        /// </summary>
        UserControl _currentContent;
        /// <summary>
        /// Runtime type of NewDocument, kept in step by the NewDocument setter.
        /// </summary>
        Type _dokumentType;
        Dokument _newDocument;
        DokumentPosition _newDocumentPosition;
        /// <summary>
        /// Cached recurrence settings for the current document; the NewDocument setter clears it,
        /// and the NewDocumentWiederholung getter then reloads it from the static table or creates
        /// an empty one.
        /// </summary>
        DokumentRechnungWiederholung _newDocumentWiederholung;
        /// <summary>
        /// The stored document being edited, or null when a new one is created; Save uses null to
        /// choose insert over update, and afterwards points it at NewDocument so a second Save
        /// updates.
        /// </summary>
        Dokument _selectedDocument;
        DokumentPosition _selectedDocumentPosition;
        /// <summary>
        /// The three main step views are created once in InitSteps and reused; the sub-dialog
        /// controls are created anew on every switch.
        /// </summary>
        StepCustomerView _stepCustomer;
        StepGeneralView _stepGeneral;
        StepProductView _stepProduct;
        /// <summary>
        /// Optional log entry carried into Save: it is handed to the stock-control dialog, receives
        /// the ID of the saved document, is then written and set back to null, so it is stored
        /// once.
        /// </summary>
        public ActionLog CopyActionLog;
        #endregion

        #endregion

        #region Ereignisse
        /// <summary>
        /// Snapshot of the document as it was when the wizard opened; Save casts it to the same
        /// concrete type as NewDocument for the stock-control dialog, and PositionenSindGleich
        /// compares its positions with the current ones.
        /// </summary>
        Dokument _ausgangsDokument;
        /// <summary>
        /// Event zum Abbrechen
        /// </summary>
        event EventHandler Canceled;
        /// <summary>
        /// Raised by OnSaved at the end of a Save that actually writes, not in check-only mode.
        /// </summary>
        event EventHandler Saved;
        /// <summary>
        /// Raised by OnCustomerChanged for handlers added through SubscribeToCustomerChanged.
        /// </summary>
        event EventHandler CustomerChanged;


        #endregion

        #region Konstruktoren

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="newDocument">Dokument</param>
        /// <param name="selectedDocument">gewähltes Dokument</param>
        public BodyWizardViewModel(Dokument newDocument, Dokument selectedDocument = null)
        {
            _newDocument = newDocument;
            _selectedDocument = selectedDocument;
            // The clone is taken first, before the setter below recalculates anything, so it
            // records the document exactly as it was handed in.
            _ausgangsDokument = (Dokument) newDocument.Clone();
            // Eigene Positionen: keine für ein nie gespeichertes Dokument, sonst die gespeicherten.
            _ausgangsDokument.Positionen = null;
            Init();

            // The step views must exist before SwitchContent(General) assigns _stepGeneral to
            // CurrentContent.
            InitSteps();

            RefreshWizardViewCommand = new RelayCommand(RefreshWizardViewExecute);
            // The first switch has to be one of the main steps, because only those create
            // ContentHistory; switching to a sub-dialog or Letzte first would read a null history.
            SwitchContent(BodyWizardViewContent.General);
            // Erst nach dem Schnappschuss (er teilte sonst die geladenen Positionen): der Setter
            // rechnet die Summen, wendet die Kleinstunternehmer-Regel an und aktualisiert die Ansicht.
            NewDocument = newDocument;
        }

        /// <summary>
        /// Replaces the snapshot's positions with copies of the current ones, each made through
        /// NewDocument.NewPosition and filled by CopyBaseToChild.DoCopy. Save calls it after the
        /// stock-control dialog confirms, so a later Save compares against the quantities just
        /// booked and does not book them again.
        /// </summary>
        void PositionenLogUebertrag()
        {
            _ausgangsDokument.Positionen.Clear();
            foreach (var pos in NewDocument.Positionen)
            {
                // Eine Kopie, damit spätere Mengenänderungen im Vergleich auffallen.
                var kopie = NewDocument.NewPosition();
                CopyBaseToChild.DoCopy(pos, kopie);
                _ausgangsDokument.Positionen.Add(kopie);
            }
        }

        /// <summary>
        /// Tells whether stock-relevant quantities are unchanged between snapshot and current
        /// document. Only positions with a product that uses stock and that are not alternatives
        /// count, and their quantities are summed per product ID. Example: snapshot positions A:2
        /// and A:3 give A=5; a current single position A:5 is equal, A:4 is not.
        /// </summary>
        bool PositionenSindGleich()
        {
            // Quick exit: with no stock-relevant positions on either side there is nothing to
            // book.
            if (!_ausgangsDokument.Positionen.Any(p => p.Product != null && p.Product.UseStock && !p.IsAlternativposition))
            {
                if (!NewDocument.Positionen.Any(p => p.Product != null && p.Product.UseStock && !p.IsAlternativposition))
                {
                    return true;
                }
            }

            // A never-saved document that has stock-relevant positions always counts as changed,
            // so Save runs the stock-control dialog for it.
            if (SelectedDocument == null)
            {
                return false;
            }
            // Per-product totals of the snapshot; each product ID appears once because repeated
            // positions are added into the existing entry.
            var alteArtikelMenge = new List<GlobalePosition>();
            foreach (var position in _ausgangsDokument.Positionen)
            {
                if (position.Product != null && position.Product.UseStock && !position.IsAlternativposition)
                {
                     
                    var vorhanden =
                        alteArtikelMenge.FirstOrDefault(x => x.ArtikelId == position.ID_Product);
                    if (vorhanden == null)
                    {
                        alteArtikelMenge.Add(new GlobalePosition()
                        {
                            ArtikelId = position.ID_Product,
                            ArtikelMenge = position.Menge
                        });
                    }
                    else
                    {
                        vorhanden.ArtikelMenge += position.Menge;
                    }
                }
            }

            // Same totals for the current document.
            var neueArtikelMenge = new List<GlobalePosition>();
            foreach (var position in NewDocument.Positionen)
            {
                if (position.Product != null && position.Product.UseStock && !position.IsAlternativposition)
                {
                    var vorhanden =
                        neueArtikelMenge.FirstOrDefault(x => x.ArtikelId == position.ID_Product);
                    if (vorhanden == null)
                    {
                        neueArtikelMenge.Add(new GlobalePosition() {ArtikelId = position.ID_Product, ArtikelMenge = position.Menge});
                    }
                    else
                    {
                        vorhanden.ArtikelMenge += position.Menge;
                    }
                }
            }
            if (!alteArtikelMenge.Any() && !neueArtikelMenge.Any())
            {
                return true;
            }
            // The longer list is walked so that a product present only on that side is found
            // missing: old {A, B} against new {A} walks old and returns false at B. With equal
            // counts and unique IDs per list, finding every new ID in old means both sets match.
            if (alteArtikelMenge.Count > neueArtikelMenge.Count)
            {
                foreach (var position in alteArtikelMenge)
                {
                    var gegenstueck = neueArtikelMenge.FirstOrDefault(x => x.ArtikelId == position.ArtikelId);
                    if (gegenstueck != null)
                    {
                        if (gegenstueck.ArtikelMenge == position.ArtikelMenge)
                        {
                            continue;
                        }
                        return false;
                    }
                    // The product ID has no counterpart on the other side.
                    return false;
                }
            }
            else
            {
                foreach (var position in neueArtikelMenge)
                {
                    var gegenstueck = alteArtikelMenge.FirstOrDefault(x => x.ArtikelId == position.ArtikelId);
                    if (gegenstueck != null)
                    {
                        if (gegenstueck.ArtikelMenge == position.ArtikelMenge)
                        {
                            continue;
                        }
                        return false;
                    }
                    
                    return false;
                }
            }
            // Every product ID matched with the same total quantity.
            return true;
        }

        #endregion
        #region Properties



        /// <summary>
        /// Positionen ausgewählt
        /// </summary>
        public bool IsDocumentPositionSelected
        {
            get { return SelectedDocumentPosition != null; }
        }

        public Visibility ProvisionVisibility
        {
            get
            {
                // The commission area is shown only for an invoice position and only while
                // commissions are active in the credentials.
                if (SelectedDocumentPosition == null ||
                    !(CredentialManager.Credential.Provisionen.Aktiv &&
                      SelectedDocumentPosition is DokumentRechnungPosition))
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Ausgewählte Dokumentenposition
        /// </summary>
        public DokumentPosition SelectedDocumentPosition
        {
            get { return _selectedDocumentPosition; }
            set
            {
                // The two derived properties are raised as well, since both are computed from this
                // field.
                if (Equals(value, _selectedDocumentPosition)) return;
                _selectedDocumentPosition = value;
                OnPropertyChanged("SelectedDocumentPosition");
                OnPropertyChanged("IsDocumentPositionSelected");
                OnPropertyChanged("ProvisionVisibility");
            }
        }

        /// <summary>
        /// Position
        /// </summary>
        public DokumentPosition NewDocumentPosition
        {
            get
            {
                return _newDocumentPosition;
            }
            set
            {
                if (Equals(value, _newDocumentPosition)) return;
                _newDocumentPosition = value;
                OnPropertyChanged("NewDocumentPosition");
                // Gewinn is re-announced so bound views recompute the profit.
                OnPropertyChanged("Gewinn");
            }
        }

        /// <summary>
        /// Dokument aktualisieren
        /// </summary>
        public ICommand RefreshWizardViewCommand { get; private set; }


        /// <summary>
        /// Zahlungsziel aktiv
        /// </summary>
        public bool FaelligkeitsdatumEnabled
        {
            // The due date stays editable while there is no document or its MahnStatus is 0 or
            // less.
            get { return  NewDocument == null || NewDocument.MahnStatus <= 0; }
        }


        /// <summary>
        /// Zahlungsziel aktiv
        /// </summary>
        public Visibility FaelligkeitVisibility
        {
            // Shown only for invoices, and only when the credentials are premium or demo.
            get { return  !(CredentialManager.Credential.Premium || CredentialManager.Credential.IsDemo) || !(NewDocument is DokumentRechnung) ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// Wizard-Ansicht
        /// </summary>
        public WizardView WizardView
        {
            // Creates the shared static view on first use.
            get { return _wizardView ?? (_wizardView = new WizardView()); }
        }

        /// <summary>
        /// Dokumententype
        /// </summary>
        public Type DokumentType
        {
            get { return _dokumentType; }
            set
            {
                // Types compare by reference; setting the same type raises nothing.
                if (value == _dokumentType) return;
                _dokumentType = value;
                OnPropertyChanged("DokumentType");
            }
        }

        /// <summary>
        /// Neues Dokument
        /// </summary>
        public Dokument NewDocument
        {
            get
            {
                return _newDocument;
            }
            set
            {
                _newDocument = value;
                // Clearing the cache makes the NewDocumentWiederholung getter look the recurrence
                // up again for the newly assigned document.
                _newDocumentWiederholung = null;
                if (NewDocument != null)
                {
                    DokumentType = NewDocument.GetType();
                    // Totals and position numbers are recalculated before the view refresh below,
                    // so the view shows current values.
                    NewDocument.CalculateSummen();
                    NewDocument.RearrangePositionNumbers();

                    // The setting is a string; only the exact text "True" applies the
                    // Kleinstunternehmer rule, which switches VAT off for the document and sets
                    // shipping VAT to 0.
                    if (Settings.Instance.Kleinstunternehmer == "True")
                    {
                        NewDocument.NotUseMwst = true;
                        NewDocument.VersandkostenMwStProzent = 0;
                    }

             
                }
                // The refresh and notifications run even when the new value is null.
                WizardView.Refresh(NewDocument, true);
                OnPropertyChanged("NewDocument");
                OnPropertyChanged("FaelligkeitVisibility");
                OnPropertyChanged("FaelligkeitsdatumEnabled");
                OnPropertyChanged("CustomerVisibility");
                OnPropertyChanged("LieferantVisibility");
            }
        }

        /// <summary>
        /// Neues Dokument
        /// </summary>
        public DokumentRechnungWiederholung NewDocumentWiederholung
        {
            get
            {
                if (_newDocumentWiederholung == null)
                {
                    // Only a stored document (ID above 0) can have a saved recurrence; if none is
                    // found, or the document is new, an empty one is created and cached, which
                    // SaveDokumentRechnungWiederholung later writes.
                    if (NewDocument.ID > 0)
                        _newDocumentWiederholung =
                            DbModel.StaticTables.DokumentRechnungWiederholung.Collection.FirstOrDefault(
                                w => w.ID_DokumentRechnung == NewDocument.ID) ??
                            new DokumentRechnungWiederholung();
                    else
                        _newDocumentWiederholung = new DokumentRechnungWiederholung();
                }
                return _newDocumentWiederholung;
            }
            set
            {
                _newDocumentWiederholung = value;
                OnPropertyChanged("NewDocumentWiederholung");
            }
        }

        /// <summary>
        /// Ausgewähltes Dokument
        /// </summary>
        public Dokument SelectedDocument
        {
            get { return _selectedDocument; }
            set
            {
                _selectedDocument = value;
                // Refresh is called only for a stored document that is a different object from
                // NewDocument; a new document (ID 0 or less) or the edited instance itself is left
                // as it is.
                if (_selectedDocument != null && _selectedDocument.ID > 0 && _selectedDocument != _newDocument)
                {
                    _selectedDocument.Refresh();
                }
                OnPropertyChanged("SelectedDocument");
            }
        }

        /// <summary>
        /// Aktuell angezeigte View
        /// </summary>
        public UserControl CurrentContent
        {
            get { return _currentContent; }
            set
            {
                // After the switch the *Enabled flags are re-raised, so the button of the newly
                // shown sub-dialog turns off and the others turn back on.
                if (Equals(value, _currentContent)) return;
                _currentContent = value;
                OnPropertyChanged("CurrentContent");
                OnPropertyChanged("WiederholungEnabled");
                OnPropertyChanged("AnzahlungEnabled");
                OnPropertyChanged("AbZuschlagEnabled");
                OnPropertyChanged("RabattEnabled");
                OnPropertyChanged("VersandkostenEnabled");
                OnPropertyChanged("ProvisionEnabled");
            }
        }




        /// <summary>
        /// Skonto anzeigen
        /// </summary>
        public Visibility SkontoVisibility
        {
            // Skonto is offered only on invoices and only when it is active in the credentials.
            get { return !(NewDocument is DokumentRechnung) || !CredentialManager.Credential.Skonto.Aktiv ? Visibility.Collapsed : Visibility.Visible; }
        }


        /// <summary>
        /// Kunden anzeigen
        /// </summary>
        public Visibility CustomerVisibility
        {
            // Opposite of LieferantVisibility: purchase orders (DokumentBestellung) show the
            // supplier, every other type shows the customer.
            get { return !(NewDocument is DokumentBestellung) ? Visibility.Visible : Visibility.Collapsed; }
        }


        /// <summary>
        /// Lieferanten anzeigen
        /// </summary>
        public Visibility LieferantVisibility
        {
            get { return !(NewDocument is DokumentBestellung) ? Visibility.Collapsed : Visibility.Visible; }
        }
        /// <summary>
        /// Lesen erlaubt
        /// </summary>
        public bool ReadAllowed
        {
            get
            {
                // For purchase orders, read and write both depend only on the supplier area not
                // being deactivated; other types use the separate customer read and write rights.
                if (NewDocument is DokumentBestellung)
                {
                    //lieferanten
                    return !CredentialManager.GuiRechte.Lieferanten.Deaktiviert;
                }
                return !CredentialManager.GuiRechte.Kunden.KeinRead;
            }
        }
        /// <summary>
        /// Schreiben erlaubt
        /// </summary>
        public bool WriteAllowed
        {
            get
            {
                if (NewDocument is DokumentBestellung)
                {
                    //lieferanten
                    return !CredentialManager.GuiRechte.Lieferanten.Deaktiviert;
                }
                return !CredentialManager.GuiRechte.Kunden.KeinWrite;
            }
        }

        /// <summary>
        /// Each *Enabled flag is false exactly while its own sub-dialog is the current content.
        /// </summary>
        public bool VersandkostenEnabled
        {
            get { return !(CurrentContent is UcVersandkosten); }
        }

        public bool RabattEnabled
        {
            get { return !(CurrentContent is UcRabatt); }
        }

        public bool AbZuschlagEnabled
        {
            get { return !(CurrentContent is UcAbZuschlag); }
        }

        public bool AnzahlungEnabled
        {
            get { return !(CurrentContent is UcAnzahlung); }
        }

        public bool WiederholungEnabled
        {
            get { return !(CurrentContent is UcWiederholung); }
        }

        public bool ProvisionEnabled
        {
            get { return !(CurrentContent is ProvisionDokumentUserControl); }
        }

        /// <summary>
        /// Views visited since the last main step; main steps start a new list, and
        /// SwitchContent(Letzte) uses it to go back.
        /// </summary>
        public List<BodyWizardViewContent> ContentHistory { get; set; }



        /// <summary>
        /// Gewinn
        /// </summary>
        public decimal Gewinn
        {
            get
            {
                // Net revenue of all non-alternative positions minus purchase price times quantity
                // of those that have a product. Example: a product position with SummeNetto 50,
                // purchase price 10 and Menge 3, plus a text position with SummeNetto 20, gives 70
                // − 30 = 40; positions without a product add revenue but no cost.
                return
                    NewDocument.Positionen.Where(pos => !pos.IsAlternativposition).Sum(
                        pos => pos.SummeNetto) -
                    NewDocument.Positionen.Where(pos => pos.Product != null && !pos.IsAlternativposition).Sum(
                        pos => pos.Product.PurchasePrice * pos.Menge);
            }
        }

        /// <summary>
        /// Provisionen aktiv
        /// </summary>
        public bool ProvisionenAktiv
        {
            get
            {
                // Commissions apply only to invoices, and only while they are active in the
                // credentials.
                return CredentialManager.Credential.Provisionen.Aktiv && NewDocument is DokumentRechnung;
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Wird afuugerufen, wenn der Kunde geändert wurde
        /// </summary>
        public void OnCustomerChanged()
        {
            // Without subscribers the event is null, hence the check.
            if (CustomerChanged != null)
                CustomerChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Canceled registrieren
        /// </summary>
        /// <param name="cancelExecuted"></param>
        public void SubscribeToCancel(EventHandler cancelExecuted)
        {
            // Removing a handler later needs an equal delegate, otherwise the handler stays
            // attached.
            Canceled += cancelExecuted;
        }

        /// <summary>
        /// Canceled unsubscriben
        /// </summary>
        /// <param name="cancelExecuted"></param>
        public void UnsubscribeToCancel(EventHandler cancelExecuted)
        {
            Canceled -= cancelExecuted;
        }

        /// <summary>
        /// Methode subscriben
        /// </summary>
        /// <param name="customerChangedExecuted"></param>
        public void SubscribeToCustomerChanged(EventHandler customerChangedExecuted)
        {
            CustomerChanged += customerChangedExecuted;
        }

        /// <summary>
        /// Methode unsubscriben
        /// </summary>
        /// <param name="customerChangedExecuted"></param>
        public void UnsubscribeToCustomerChanged(EventHandler customerChangedExecuted)
        {
            CustomerChanged -= customerChangedExecuted;
        }

        /// <summary>
        /// Methode zum Speichern abonnieren
        /// </summary>
        /// <param name="afterSaveExecuted">Methode</param>
        public void SubscribeToSave(EventHandler afterSaveExecuted)
        {
            Saved += afterSaveExecuted;
        }

        /// <summary>
        /// Methode zum Speichern unsubscriben
        /// </summary>
        /// <param name="afterSaveExecuted">Methode</param>
        public void UnsubscribeToSave(EventHandler afterSaveExecuted)
        {
            Saved -= afterSaveExecuted;
        }

        /// <summary>
        /// Löst das AfterSave-Ereignis aus
        /// </summary>
        /// <param name="e">Eventargs</param>
        protected virtual void OnSaved(EventArgs e)
        {
            // Called only at the end of a Save that writes; check-only calls never raise it.
            if (Saved != null)
                Saved(this, e);
        }

        /// <summary>
        /// Löst das Cancel-Ereignis aus
        /// </summary>
        public void OnCancel(EventArgs e)
        {
            // Public, so the hosting view raises cancel itself; this class never calls it.
            if (Canceled != null)
                Canceled(this, e);
        }

        /// <summary>
        /// Speichert das Dokument in der Datenbank ab
        /// </summary>
        public bool Save(bool nurPruefen = false)
        {
            // Each as-cast leaves its variable null unless NewDocument is of that type, and the
            // later branches rely on these variables.
            var rechnung = NewDocument as DokumentRechnung;
            var lieferschein = NewDocument as DokumentLieferschein;
            var angebot = NewDocument as DokumentAngebot;
            var auftrag = NewDocument as DokumentAuftrag;
            var bestellung = NewDocument as DokumentBestellung;
            var gutschrift = NewDocument as DokumentGutschrift;

            // If a document matched more than one of these checks, the last matching assignment
            // would win.
            var art = DokumentArt.Keines;
            if (rechnung != null)
                art = DokumentArt.Rechnung;

            if (lieferschein != null)
                art = DokumentArt.Lieferschein;

            if (angebot != null)
                art = DokumentArt.Angebot;

            if (auftrag != null)
                art = DokumentArt.Auftrag;

            if (bestellung != null)
                art = DokumentArt.Bestellung;

            if (gutschrift != null)
                art = DokumentArt.Gutschrift;

          
           

            // A type outside the six known ones is neither checked nor saved.
            if (art == DokumentArt.Keines)
            {
                return false;
            }


            // With nurPruefen true only the duplicate-number check in the else branch runs and
            // nothing is written.
            if (!nurPruefen)
            {

                // Stock bookings concern only invoices, delivery notes and credit notes, and run
                // only when stock management is active and the stock-relevant quantities changed.
                if (art == DokumentArt.Rechnung || art == DokumentArt.Lieferschein || art == DokumentArt.Gutschrift)
                {
                    //Wenn lagerverwaltung, fertiggestelle Rechnung
                    if (CredentialManager.Credential.Lager.Aktiv && !PositionenSindGleich())
                    {

                        //Warten auf Positionen
                        if (SelectedDocument != null && SelectedDocument.IsSaving)
                        {
                            new WaitForPosition(SelectedDocument).ShowDialog();
                            NewDocument.Positionen = null;
                        }


                        // True for a never-saved document; passed to the stock-control dialog
                        // together with the snapshot and CopyActionLog.
                        var fertigerstellen = SelectedDocument == null;

                        switch (art)
                        {
                            case DokumentArt.Rechnung:
                                WiLagerKontrolle.Instance.ShowDialog(rechnung, (DokumentRechnung)_ausgangsDokument, CopyActionLog, fertigerstellen);
                                break;
                            case DokumentArt.Lieferschein:
                                WiLagerKontrolle.Instance.ShowDialog(lieferschein, (DokumentLieferschein)_ausgangsDokument, CopyActionLog, fertigerstellen);
                                break;
                            case DokumentArt.Gutschrift:
                                WiLagerKontrolle.Instance.ShowDialog(gutschrift, (DokumentGutschrift)_ausgangsDokument, CopyActionLog, fertigerstellen);
                                break;
                        }
                        // A negative dialog result aborts the whole save before anything is
                        // written.
                        if (!WiLagerKontrolle.Instance.DialogResult)
                        {
                            return false;
                        }
                        // The snapshot now matches what was booked, so saving again unchanged
                        // skips the dialog.
                        PositionenLogUebertrag();
                    }
                }

                // Each case follows one pattern: update with SelectedDocument as the old version
                // when one exists; otherwise reject a duplicate number and insert. A duplicate
                // returns false without writing, after MessageDoubleNumber has given the document
                // a new Betreff.
                switch (art)
                {
                    case DokumentArt.Rechnung:
                        if (SelectedDocument != null)
                        {
                            InvoicesListView.Instance.Helper.DoInsertUpdateDelete(rechnung, WelleNex.Extensions.Lists.ElementAction.Update, (DokumentRechnung)SelectedDocument);
                        }
                        else
                        {
                            if (rechnung != null && rechnung.CheckForDoubleNumber())
                            {
                                return MessageDoubleNumber();
                            }
                            else
                            {
                                InvoicesListView.Instance.Helper.DoInsertUpdateDelete(rechnung, WelleNex.Extensions.Lists.ElementAction.Insert);
                                // Provisionen, die vor dem ersten Speichern angelegt wurden, tragen noch die ID 0.
                                foreach (var provision in DbModel.StaticTables.Provisionen.Collection.Where(p => p.ID_DokumentRechnung == 0))
                                {
                                    // This uses rechnung.ID as it stands after the insert above.
                                    provision.ID_DokumentRechnung = rechnung.ID;
                                    DbModel.DAL.Provision.UpdateInsertDelete(provision);
                                }
                            }
                        }
                        // The log entry is pointed at the saved document through the target field
                        // of its own type; each case below does the same.
                        if (CopyActionLog != null && rechnung != null)
                            CopyActionLog.Target_ID_DokumentRechnung = rechnung.ID;
                        break;

                    case DokumentArt.Lieferschein:
                        if (SelectedDocument != null)
                        {
                            DeliveryNotesListView.Instance.Helper.DoInsertUpdateDelete(lieferschein, WelleNex.Extensions.Lists.ElementAction.Update,
                                (DokumentLieferschein)SelectedDocument);
                        }
                        else
                        {
                            if (lieferschein != null && lieferschein.CheckForDoubleNumber())
                            {
                                return MessageDoubleNumber();
                            }
                            else
                            {
                                DeliveryNotesListView.Instance.Helper.DoInsertUpdateDelete(lieferschein, WelleNex.Extensions.Lists.ElementAction.Insert);
                            }
                        }
                        // Same target assignment for delivery notes.
                        if (CopyActionLog != null && lieferschein != null)
                            CopyActionLog.Target_ID_DokumentLieferschein = lieferschein.ID;
                        break;

                    case DokumentArt.Gutschrift:
                        if (SelectedDocument != null)
                        {
                            CreditNotesListView.Instance.Helper.DoInsertUpdateDelete(gutschrift, WelleNex.Extensions.Lists.ElementAction.Update,
                                (DokumentGutschrift)SelectedDocument);
                        }
                        else
                        {
                            if (gutschrift != null && gutschrift.CheckForDoubleNumber())
                            {
                                return MessageDoubleNumber();
                            }
                            else
                            {
                                CreditNotesListView.Instance.Helper.DoInsertUpdateDelete(gutschrift, WelleNex.Extensions.Lists.ElementAction.Insert);
                            }
                        }
                        // Same target assignment for credit notes.
                        if (CopyActionLog != null && gutschrift != null)
                            CopyActionLog.Target_ID_DokumentGutschrift = gutschrift.ID;
                        break;

                    case DokumentArt.Angebot:
                        if (SelectedDocument != null)
                        {
                            OffersListView.Instance.Helper.DoInsertUpdateDelete(angebot, WelleNex.Extensions.Lists.ElementAction.Update,
                                (DokumentAngebot)SelectedDocument);
                        }
                        else
                        {
                            if (angebot != null && angebot.CheckForDoubleNumber())
                            {
                                return MessageDoubleNumber();
                            }
                            else
                            {
                                OffersListView.Instance.Helper.DoInsertUpdateDelete(angebot, WelleNex.Extensions.Lists.ElementAction.Insert);
                            }
                        }
                        // Same target assignment for offers.
                        if (CopyActionLog != null && angebot != null)
                            CopyActionLog.Target_ID_DokumentAngebot = angebot.ID;
                        break;
                    case DokumentArt.Auftrag:
                        if (SelectedDocument != null)
                        {
                            OrderConfirmationsListView.Instance.Helper.DoInsertUpdateDelete(auftrag, WelleNex.Extensions.Lists.ElementAction.Update,
                                (DokumentAuftrag) SelectedDocument);
                        }
                        else
                        {
                            if (auftrag != null && auftrag.CheckForDoubleNumber())
                            {
                                return MessageDoubleNumber();
                            }
                            else
                            {
                                OrderConfirmationsListView.Instance.Helper.DoInsertUpdateDelete(auftrag, WelleNex.Extensions.Lists.ElementAction.Insert);
                            }
                        }
                        // Same target assignment for order confirmations.
                        if (CopyActionLog != null && auftrag != null)
                            CopyActionLog.Target_ID_DokumentAuftrag = auftrag.ID;
                        break;

                    case DokumentArt.Bestellung:
                        if (SelectedDocument != null)
                        {
                            OrdersListView.Instance.Helper.DoInsertUpdateDelete(bestellung, WelleNex.Extensions.Lists.ElementAction.Update,
                                (DokumentBestellung)SelectedDocument);
                        }
                        else
                        {
                            if (bestellung != null && bestellung.CheckForDoubleNumber())
                            {
                                return MessageDoubleNumber();
                            }
                            else
                            {
                                OrdersListView.Instance.Helper.DoInsertUpdateDelete(bestellung, WelleNex.Extensions.Lists.ElementAction.Insert);
                            }
                        }
                        // Same target assignment for purchase orders.
                        if (CopyActionLog != null && bestellung != null)
                            CopyActionLog.Target_ID_DokumentBestellung = bestellung.ID;
                        break;
                }


                // After the first insert SelectedDocument points at the edited object itself, so
                // the setter skips Refresh and the next Save takes the update path.
                if (SelectedDocument == null)
                {
                    SelectedDocument = NewDocument;
                }

                // Only the cached _newDocumentWiederholung is written, and only while the
                // document's WiederholungStatus is set.
                if (NewDocument.WiederholungStatus)
                {
                    SaveDokumentRechnungWiederholung();
                }

                // The entry is added to the in-memory table and written; nulling it keeps a later
                // Save from writing it a second time.
                if (CopyActionLog != null)
                {
                    StaticTables.Actionlog.Collection.Add(CopyActionLog);
                    DbModel.DAL.ActionLog.UpdateInsertDelete(CopyActionLog);
                    CopyActionLog = null;
                }

                // Entries with an ID below 1 count as not yet stored; each is added to the static
                // table and written.
                var log = NewDocument.ActionLog.Where(x => x.ID < 1).ToList();
                if (log.Any())
                {
                    foreach (var actionLog in log)
                    {
                        StaticTables.Actionlog.Collection.Add(actionLog);
                        DbModel.DAL.ActionLog.UpdateInsertDelete(actionLog); 
                    }
                }

                // Saved is raised before the cashbook entries below are booked.
                OnSaved(EventArgs.Empty);
            }
            else
            {
                // An already stored document skips the duplicate-number check and passes.
                if (SelectedDocument != null) return true;
                var abort = false;

                // As above, a later matching type would overwrite the result of an earlier one.
                if (rechnung != null)
                    abort = rechnung.CheckForDoubleNumber();

                if (lieferschein != null)
                    abort = lieferschein.CheckForDoubleNumber();

                if (angebot != null)
                    abort = angebot.CheckForDoubleNumber();

                if (auftrag != null)
                    abort = auftrag.CheckForDoubleNumber();

                if (bestellung != null)
                    abort = bestellung.CheckForDoubleNumber();

                if (gutschrift != null)
                    abort = gutschrift.CheckForDoubleNumber();

                // The message also replaces Betreff, so a retry can use the new one.
                if (abort)
                    MessageDoubleNumber();

                return !abort;
            }
            // Pending cashbook entries exist only on invoices set through SetAnzahlung; they are
            // booked after the document, so NewDocument.ID can be written into the payments.
            if (rechnung != null && rechnung.ListeKassenbuchEintraegeNochZuSpeichern != null)
            {
                // The start values of −1 make the first entry always count as a new payment,
                // because PaymentListIndex is used as an index into Payments.
                int lastInsertedID = -1;
                int letzteZahlung = -1;
                foreach (KassenbuchEintragHilfsklasse eintrag in rechnung.ListeKassenbuchEintraegeNochZuSpeichern)
                {
                    int newID = eintrag.Kassenbuch.BucheZahlung(eintrag, true); //eigentlicher Speichervorgang
                    // Each payment keeps the ID of its own first booking; its further entries (one
                    // per VAT rate) follow it directly. For example, two payments booked as 17 and
                    // then 18 get 17 and 18.
                    lastInsertedID = (eintrag.PaymentListIndex != letzteZahlung) ? newID : lastInsertedID;
                    letzteZahlung = eintrag.PaymentListIndex;
                    // Every entry of a payment writes the same two IDs again; the cashbook ID
                    // changes only when a new payment starts.
                    rechnung.Payments[eintrag.PaymentListIndex].ID_KassenbuchEintrag = lastInsertedID;
                    rechnung.Payments[eintrag.PaymentListIndex].ID_DokumentRechnung = NewDocument.ID;
                }
                // Gebuchte Einträge sind erledigt; ein weiteres Speichern bucht sie nicht noch einmal.
                rechnung.ListeKassenbuchEintraegeNochZuSpeichern.Clear();
            }
            return true;
        }


        /// <summary>
        /// Meldung bei Nummer doppelt
        /// </summary>
        /// <returns>false</returns>
        bool MessageDoubleNumber()
        {
            // Shows the error, then gives the document a new Betreff and refreshes the view; it
            // always returns false, so the cases in Save can return its result directly.
            MessageBox.Show(Strings.NUMMER_EXISTIERT_BEREITS_FEHLER, Strings.FEHLER);

            if (NewDocument is DokumentRechnung)
            {
                // Invoices whose Betreff contains the configured collective or final invoice
                // subject text get a new subject of that kind; every other document gets
                // CreateBetreff.
                if (NewDocument.Betreff.Value.Contains(Settings.Instance.BetreffSammelrechnung))
                {
                    NewDocument.Betreff = ((DokumentRechnung)NewDocument).GetNewSammelrechnungsBetreff();
                }
                else if (NewDocument.Betreff.Value.Contains(Settings.Instance.BetreffSchlussrechnung))
                {
                    NewDocument.Betreff = ((DokumentRechnung)NewDocument).GetNewSchlussrechnungsBetreff();
                }
                else
                {
                    NewDocument.Betreff = NewDocument.CreateBetreff();
                }
            }else {
                NewDocument.Betreff = NewDocument.CreateBetreff();

            }

            WizardView.Refresh(NewDocument, true);
            return false;
        }


        /// <summary>
        /// Wiederholungsrechnung in Datenbank speichern
        /// </summary>
        public void SaveDokumentRechnungWiederholung()
        {
            // Writes only a recurrence that was cached through the getter or SetWiederholung; if
            // neither ran, nothing is written.
            if (_newDocumentWiederholung != null)
            {
                _newDocumentWiederholung.ID_DokumentRechnung = NewDocument.ID;
                DbModel.DAL.DokumentRechnungWiederholung.UpdateInsertDelete(_newDocumentWiederholung);
                // Any table entry for this document ID is removed before the saved object is
                // added, keeping the in-memory table in step with what was written.
                DbModel.StaticTables.DokumentRechnungWiederholung.Collection.Remove(
                    DbModel.StaticTables.DokumentRechnungWiederholung.Collection.FirstOrDefault(w => w.ID_DokumentRechnung == NewDocument.ID));
                DbModel.StaticTables.DokumentRechnungWiederholung.Collection.Add(_newDocumentWiederholung);
            }
        }

        /// <summary>
        /// Swaps the document without the setter's side effects: no view refresh, no
        /// Kleinstunternehmer rule, no reset of the cached recurrence and no DokumentType update.
        /// </summary>
        public void ClearNewDocument(Dokument dokument)
        {
            _newDocument = dokument;
            NewDocument.CalculateSummen();
            NewDocument.RearrangePositionNumbers();

            OnPropertyChanged("NewDocument");
        }

        /// <summary>
        /// Ansicht aktualisieren
        /// </summary>
        /// <param name="o">nicht benutzt</param>
        void RefreshWizardViewExecute(object o)
        {
            // The command parameter is ignored.
            WizardView.Refresh(NewDocument, true);
        }

        /// <summary>
        /// Initialisiert die für das Design benötigten Daten
        /// </summary>
        protected override void InitDesigner()
        {
        }

        /// <summary>
        /// initiallisiert die für die Produktion benötigten Daten
        /// </summary>
        protected override void InitProduction()
        {
        }


        /// <summary>
        /// Takes the shipping values from the document returned by the sub-dialog, recalculates
        /// totals and goes back to the previous view.
        /// </summary>
        public void SetVersandkosten(Dokument doc)
        {
            NewDocument.VersandkostenName = doc.VersandkostenName;
            NewDocument.VersandkostenNetto = doc.VersandkostenNetto;
            NewDocument.VersandkostenMwStProzent = doc.VersandkostenMwStProzent;
            NewDocument.CalculateSummen();
            WizardView.Refresh(NewDocument, true);
            SwitchContent(BodyWizardViewContent.Letzte);

        }

        /// <summary>
        /// Same pattern for the surcharge: copy name, net amount, percentage and VAT rate, then
        /// recalculate and step back.
        /// </summary>
        public void SetAbZuschlag(Dokument doc)
        {
            NewDocument.ZuschlagName = doc.ZuschlagName;
            NewDocument.ZuschlagNetto = doc.ZuschlagNetto;
            NewDocument.ZuschlagProzent = doc.ZuschlagProzent;
            NewDocument.ZuschlagMwStProzent = doc.ZuschlagMwStProzent;
            NewDocument.CalculateSummen();
            WizardView.Refresh(NewDocument, true);
            SwitchContent(BodyWizardViewContent.Letzte);
        }

        /// <summary>
        /// Same pattern for the discount values.
        /// </summary>
        public void SetRabatt(Dokument doc)
        {
            NewDocument.RabattName = doc.RabattName;
            NewDocument.RabattNetto = doc.RabattNetto;
            NewDocument.RabattProzent = doc.RabattProzent;
            NewDocument.RabattMwStProzent = doc.RabattMwStProzent;
            NewDocument.CalculateSummen();
            WizardView.Refresh(NewDocument, true);
            SwitchContent(BodyWizardViewContent.Letzte);
        }

        /// <summary>
        /// Replaces the payment list with the returned one; the pending cashbook entries are copied
        /// too and are booked at the end of Save. Both casts need NewDocument to be an invoice.
        /// </summary>
        public void SetAnzahlung(DokumentRechnung doc)
        {
            // The status is taken over from the returned document along with the payments.
            NewDocument.Status = doc.Status;
            ((DokumentRechnung)NewDocument).Payments = new System.Collections.ObjectModel.ObservableCollection<Payment>();
            foreach (Payment payment in doc.Payments)
            {
                ((DokumentRechnung)NewDocument).Payments.Add(payment);
            }
            if (doc.ListeKassenbuchEintraegeNochZuSpeichern != null)
            {
                ((DokumentRechnung)NewDocument).ListeKassenbuchEintraegeNochZuSpeichern = new System.Collections.ObjectModel.ObservableCollection<KassenbuchEintragHilfsklasse>();
                foreach (var eintrag in doc.ListeKassenbuchEintraegeNochZuSpeichern)
                {
                    ((DokumentRechnung)NewDocument).ListeKassenbuchEintraegeNochZuSpeichern.Add(eintrag);
                }
            }
            NewDocument.CalculateSummen();
            WizardView.Refresh(NewDocument, true);
            SwitchContent(BodyWizardViewContent.Letzte);
        }

        public void SetWiederholung(Dokument doc, DokumentRechnungWiederholung wiederholung)
        {
            NewDocument.Wiederholung = doc.Wiederholung;
            NewDocument.WiederholungStatus = doc.WiederholungStatus;
            // Goes through the property so the change is announced;
            // SaveDokumentRechnungWiederholung writes this object on the next Save.
            NewDocumentWiederholung = wiederholung;
            WizardView.Refresh(NewDocument, true);
            SwitchContent(BodyWizardViewContent.Letzte);
        }

        void InitSteps()
        {
            _stepGeneral = new StepGeneralView(this);
            _stepCustomer = new StepCustomerView(this);
            _stepProduct = new StepProductView(this);
        }

        /// <summary>
        /// Trace: after the constructor the history is [General]; opening Rabatt gives [General,
        /// Rabatt]. SetRabatt then calls Letzte, which drops Rabatt, switches to General, and that
        /// inner call resets the history and records General again, leaving [General].
        /// </summary>
        public void SwitchContent(BodyWizardViewContent view = BodyWizardViewContent.Letzte)
        {
            switch (view)
            {
                case BodyWizardViewContent.General:
                    CurrentContent = _stepGeneral;
                    // Main steps start a fresh history, so Letzte never goes back past the last
                    // main step.
                    ContentHistory = new List<BodyWizardViewContent>();
                    break;
                case BodyWizardViewContent.Customer:
                    CurrentContent = _stepCustomer;
                    ContentHistory = new List<BodyWizardViewContent>();
                    break;
                case BodyWizardViewContent.Product:
                    CurrentContent = _stepProduct;
                    ContentHistory = new List<BodyWizardViewContent>();
                    break;
                case BodyWizardViewContent.Versandkosten:
                    // Sub-dialogs keep the history and are added to it by the check at the end.
                    CurrentContent = new UcVersandkosten(this);
                    break;
                case BodyWizardViewContent.Rabatt:
                    CurrentContent = new UcRabatt(this);
                    break;
                case BodyWizardViewContent.AbZuSchlag:
                    CurrentContent = new UcAbZuschlag(this);
                    break;
                case BodyWizardViewContent.Anzahlung:
                    CurrentContent = new UcAnzahlung(this);
                    break;
                case BodyWizardViewContent.Wiederholung:
                    CurrentContent = new UcWiederholung(this);
                    break;
                    case BodyWizardViewContent.Provision:
                    CurrentContent = new ProvisionDokumentUserControl(this);
                    break;
                case BodyWizardViewContent.Letzte:
                    // Drops the current view and returns to the first recorded one, or to General
                    // when nothing is left.
                    if (ContentHistory.Count != 0) ContentHistory.Remove(ContentHistory.Last());
                    if (ContentHistory.Count != 0) SwitchContent(ContentHistory.First());
                    else SwitchContent(BodyWizardViewContent.General);
                    break;

            }

            // Appends the view unless it repeats the last entry; Letzte itself is never recorded.
            if (ContentHistory.Count == 0 || (ContentHistory.Last() != view && view != BodyWizardViewContent.Letzte))
                ContentHistory.Add(view);
        }
        #endregion
    }
}
