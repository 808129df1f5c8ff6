/*
 * Records a payment against a clone of the wizard's invoice and hands that clone back to the
 * wizard. The constructor fills a new payment with the open amount and today's date, then listens
 * to that payment's changes so that the document status and accounting account follow edits to
 * amount and discount. Add attaches the payment and may create pending cashbook entries keyed by
 * the payment's list position. Delete removes a payment and its pending entries, and shifts the
 * positions of later entries. Both Add and Delete end in Save, which calls SetAnzahlung on the
 * wizard.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using WelleNex.Apps.Cashbook;
using WelleNex.Credentials;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex._Resources.Languages;


namespace WelleNex.Wizard
{
    public class AnzahlungViewModel : ViewModelBase
    {
        /// <summary>
        /// The owning wizard, used only by Save to return the document and by Back to switch its
        /// content.
        /// </summary>
        private readonly BodyWizardViewModel _viewModel;
        private string _kommentar;

        public AnzahlungViewModel(BodyWizardViewModel wizardViewModel)
        {
            _viewModel = wizardViewModel;
            NewDocument = (DokumentRechnung) wizardViewModel.NewDocument.Clone();
            // Betrag starts at the full open amount, so an unedited payment settles the invoice.
            NewPayment = new Payment {Betrag = NewDocument.OffeneBetrag, Datum = DateTime.Today};

            // Runs before the handler is registered below, so any Skonto adjustment made here does
            // not reach PaymentChangedHandler.
            IstBezahlt = true;

            SaveCommand = new RelayCommand(Save);
            BackCommand = new RelayCommand(Back);
            DeleteCommand = new RelayCommand(Delete, DeleteCanExecute);
            AddCommand = new RelayCommand(Add);

            // An empty property name subscribes to every property change of NewPayment through the
            // weak event manager.
            PropertyChangedEventManager.AddHandler(NewPayment, PaymentChangedHandler, "");

            Init();
        }

        public ICommand SaveCommand { get; private set; }
        public ICommand BackCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand AddCommand { get; private set; }

        /// <summary>
        /// Derived entirely from NewDocument.Status, so the setter's effect is visible in the
        /// getter. For example, with OffeneBetrag 100, Betrag 90 and Skonto 0, setting true raises
        /// Skonto to 10. If that raises PaymentChangedHandler, the handler sets true again, finds
        /// 100 &gt; 100 false and stops.
        /// </summary>
        public bool IstBezahlt
        {
            get { return NewDocument.Status == (int) DokumentStatus.Bezahlt; }
            set
            {
                NewDocument.Status = value ? (int) DokumentStatus.Bezahlt : (int) DokumentStatus.Teilbezahlt;

                // Wenn das Dokument mit Skonto bezahlt ist bzw. werden soll, muss Betrag+Skonto gleich dem OffeneBetrag sein
                if (value && NewDocument.OffeneBetrag > (NewPayment.Betrag + NewPayment.Skonto))
                    NewPayment.Skonto = NewDocument.OffeneBetrag - NewPayment.Betrag;

                OnPropertyChanged();
            }
        }

        private DokumentRechnung _newDocument;

        public DokumentRechnung NewDocument
        {
            get { return _newDocument; }
            set
            {
                if (Equals(value, _newDocument))
                    return;

                _newDocument = value;
                OnPropertyChanged();
            }
        }

        private KassenbuchKasse _selectedKassenbuchKasse;

        public KassenbuchKasse SelectedKassenbuchKasse
        {
            get
            {
                return _selectedKassenbuchKasse;
            }
            set
            {
                if( Equals( value, _selectedKassenbuchKasse ) )
                    return;

                _selectedKassenbuchKasse = value;

                OnPropertyChanged();
                // ErmittleBuchhaltungsKonto yields an empty string whenever a Kasse is selected,
                // so choosing a Kasse clears the payment's account.
                NewPayment.Buchhaltungskonto = ErmittleBuchhaltungsKonto;
                OnPropertyChanged( "BuchhaltungsKontoReiheHoehe" );
            }
        }

        /// <summary>
        /// Die Kassen, auf die eine Zahlung gebucht werden kann.
        /// </summary>
        public IEnumerable<KassenbuchKasse> Kassen
        {
            // Reads from the data layer on each access of the property.
            get { return DbModel.DAL.KassenbuchKasse.Get(); }
        }

        /// <summary>
        /// Returns an empty string when Bemerkungen is empty or a Kasse is selected. Otherwise it
        /// takes the account of the first Zahlungsart entry whose Val occurs as a substring of
        /// Bemerkungen, and collection order decides between several matches.
        /// </summary>
        private string ErmittleBuchhaltungsKonto
        {
            get
            {
                string ergebnis = string.Empty;

                if( string.IsNullOrEmpty( NewPayment.Bemerkungen ) )
                    return ergebnis;

                if( SelectedKassenbuchKasse == null )
                {
                    List zahlungsart = StaticTables.Lists.Collection.FirstOrDefault( x => ( x.Section == "Zahlungsart" && NewPayment.Bemerkungen.Contains( x.Val ) ) );

                    if( zahlungsart != null )
                        ergebnis = zahlungsart.Buchhaltungskonto;
                }

                return ergebnis;
            }
        }

        /// <summary>
        /// The value is 0 while the Fibu credential is inactive and 25 otherwise. The Kasse setter
        /// raises a change for it.
        /// </summary>
        public int BuchhaltungsKontoReiheHoehe
        {
            get
            {
                if (!CredentialManager.Credential.Fibu.Aktiv)
                    return 0;

                return 25;
            }
        }

        private Payment _newPayment;

        public Payment NewPayment
        {
            get { return _newPayment; }
            set
            {
                if (_newPayment != value)
                {
                    _newPayment = value;
                    OnPropertyChanged();
                }
            }
        }

        public string Kommentar
        {
            get { return _kommentar; }
            set
            {
                if (value == _kommentar)
                    return;

                _kommentar = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A change to Betrag or Skonto recomputes the status. For example, with 100 open, Betrag
        /// 60 and Skonto 0, the result is Teilbezahlt. Changes to Buchhaltungskonto are excluded
        /// from the second branch because that branch assigns Buchhaltungskonto itself and would
        /// otherwise react to its own assignment.
        /// </summary>
        private void PaymentChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "Betrag" || propertyChangedEventArgs.PropertyName == "Skonto")
            {
                IstBezahlt = NewDocument.OffeneBetrag <= NewPayment.Betrag + NewPayment.Skonto;
            }

            if( CredentialManager.Credential.Fibu.Aktiv && propertyChangedEventArgs.PropertyName != "Buchhaltungskonto" )
            {
                NewPayment.Buchhaltungskonto = ErmittleBuchhaltungsKonto;
            }
        }

        /// <summary>
        /// The comment is added and the document ID set before the payment joins the list. Pending
        /// cashbook entries are tagged with the payment's position, which Delete uses to find them
        /// again.
        /// </summary>
        private void Add( object o )
        {
            bool braucheZahlschlein = NewDocument.IstAnInkassoBueroGesendetWorden;

            if( braucheZahlschlein )
            {
                MessageBox.Show( Strings.BITTE_INFORMIEREN_SIE_DAS_INKASSOBUERO_USW );
            }

            NewPayment.AddKommentar( Kommentar );
            NewPayment.ID_DokumentRechnung = NewDocument.ID;
            NewDocument.Payments.Add( NewPayment );

            // The last element is the payment just added, so this is normally Payments.Count - 1.
            int indexNeuerEintrag = NewDocument.Payments.IndexOf( NewDocument.Payments.LastOrDefault() );

            // Ist der ListeKassenbuchEintraege noch nicht angelegt, wird er hier angelegt. 
            // Wird benötigt um zu prüfen ob evtl. an dem Dokument noch Änderungen zu speichern sind
            if( NewDocument.ListeKassenbuchEintraegeNochZuSpeichern == null )
                NewDocument.ListeKassenbuchEintraegeNochZuSpeichern = new ObservableCollection<KassenbuchEintragHilfsklasse>();

            if( SelectedKassenbuchKasse != null )
            {
                // IstBezahlt is passed as it stands now, after the handler has updated it from
                // Betrag and Skonto.
                var kassenbuchEintraege = SelectedKassenbuchKasse.ErstelleKassenbuchEintraege( NewDocument, NewPayment, IstBezahlt );

                // Es kann null geliefert werden, wenn das neue Dokument Positionen mit MWSt enthält,
                // bei dem das Kassenbuch nicht weiß auf welchem Konto ein evtl. MWSt-Betrag zu buchen wäre 

                if( kassenbuchEintraege != null )
                {
                    foreach( var kasseneintrag in kassenbuchEintraege )
                    {
                        // The index links each entry to its payment. Delete relies on this link to
                        // remove the entry or to shift it.
                        kasseneintrag.PaymentListIndex = indexNeuerEintrag;
                        NewDocument.ListeKassenbuchEintraegeNochZuSpeichern.Add( kasseneintrag );
                    }
                }
                else
                {
                    MessageBox.Show( Strings.KASSENBUCH_BUCHUNG_KONNTE_NICHT_DURCHGEFUEHRT_WERDEN_AUFGRUND_MWST );
                    // The payment is taken out of the list again (the list can be the wizard's own),
                    // so neither a later save nor a second Add passes it on. The status falls back
                    // to paid only if nothing is open any more.
                    NewDocument.Payments.Remove( NewPayment );
                    IstBezahlt = NewDocument.OffeneBetrag == 0;
                    return; // Verhindert Speicherung der Zahlung 
                }
            }

            // Reached when no Kasse is selected or when cashbook entries were produced.
            Save( null );
        }

        /// <summary>
        /// Keeps the command disabled until a payment is passed as the parameter.
        /// </summary>
        private bool DeleteCanExecute( object o )
        {
            return o != null;
        }

        private void Delete( object o )
        {
            // The parameter is cast without a check, so the command parameter must be a Payment.
            var payment = (Payment) o;

            // Only payments whose Bemerkungen contain the Kassenbuch text are checked for cashbook
            // entries. A stored entry (ID above 0) only triggers a message and stays in the
            // cashbook.
            if( !string.IsNullOrEmpty( payment.Bemerkungen ) && payment.Bemerkungen.Contains( Strings.KASSENBUCH ) )
            {
                if( payment.ID_KassenbuchEintrag > 0 )
                {
                    System.Windows.MessageBox.Show( Strings.ANZAHLUNGSEINTRAG_AUS_KASSENBUCH_MANUELL_LOESCHEN, string.Empty, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk );
                }

                // Noch nicht gespeicherte Kassenbuch-Einträge der Zahlung werden aus der ListeKassenbuchEintraegeNochZuSpeichern entfernt
                if( NewDocument.ListeKassenbuchEintraegeNochZuSpeichern != null )
                {
                    int paymentListIndex = NewDocument.Payments.IndexOf( payment );
                    var nochZuSpeichern = NewDocument.ListeKassenbuchEintraegeNochZuSpeichern.FirstOrDefault( x => x.PaymentListIndex == paymentListIndex );

                    // Loops because one payment can have several pending entries with the same
                    // index.
                    while( nochZuSpeichern != null )
                    {
                        NewDocument.ListeKassenbuchEintraegeNochZuSpeichern.Remove( nochZuSpeichern );
                        nochZuSpeichern = NewDocument.ListeKassenbuchEintraegeNochZuSpeichern.FirstOrDefault( x => x.PaymentListIndex == paymentListIndex );
                    }
                }
            }

            // Die noch zu buchenden Einträge späterer Zahlungen rücken mit ihrer Zahlung eine Stelle vor.
            int stelle = NewDocument.Payments.IndexOf( payment );
            // Example: with payments at 0, 1 and 2, deleting 1 turns entries tagged 2 into 1,
            // matching the list after the removal. Entries of the deleted payment were already
            // removed above when it carried the Kassenbuch text.
            if( NewDocument.ListeKassenbuchEintraegeNochZuSpeichern != null )
            {
                foreach( var eintrag in NewDocument.ListeKassenbuchEintraegeNochZuSpeichern.Where( x => x.PaymentListIndex > stelle ) )
                    eintrag.PaymentListIndex--;
            }

            NewDocument.Payments.Remove( payment );
            // Bezahlt ist die Rechnung nur noch, wenn die übrigen Zahlungen nichts offen lassen.
            IstBezahlt = false;
            NewDocument.CalculateSummen();
            // Only an open amount of exactly 0 counts as paid after the totals are recomputed.
            IstBezahlt = NewDocument.OffeneBetrag == 0;
            Save( null );
        }

        /// <summary>
        /// Returns to the Letzte content without calling Save.
        /// </summary>
        private void Back(object o)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }

        /// <summary>
        /// The only way the edited clone reaches the wizard. SaveCommand, Add and Delete all end
        /// here.
        /// </summary>
        private void Save(object o)
        {
            _viewModel.SetAnzahlung(NewDocument);
        }

        protected override void InitDesigner()
        {
            
        }

        protected override void InitProduction()
        {
            
        }
    }
}
