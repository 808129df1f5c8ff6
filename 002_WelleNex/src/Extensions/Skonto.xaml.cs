/*
 * Wraps a view model taken from the control's DataContext behind two int dependency properties and
 * one bool dependency property, whose change callbacks copy each new value into the matching view
 * model property. The remaining public methods forward directly to that same view model instance,
 * and SubscribeToChanges lets callers observe its property changes, so everything the control
 * exposes acts on one shared view model.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Extensions
{
    public partial class Skonto : UserControl
    {
        private readonly SkontoViewModel _viewModel;
        public Skonto()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which applies the markup that supplies the
            // DataContext; the cast throws if the DataContext is of another type, and the field is
            // never reassigned afterwards.
            _viewModel = (SkontoViewModel) DataContext;
        }

        public int IdDokumentRechnung
        {
            get { return (int)GetValue(IdDokumentRechnungProperty); }
            set { SetValue(IdDokumentRechnungProperty, value); }
        }

        public int IdCustomer
        {
            get { return (int)GetValue(IdCustomerProperty); }
            set { SetValue(IdCustomerProperty, value); }
        }

        public bool SkontoAktiv
        {
            get { return (bool)GetValue(SkontoAktivProperty); }
            set { SetValue(SkontoAktivProperty, value); }
        }

        /// <summary>
        /// Defaults are 0, 0 and false; WPF calls a change callback only when the value actually
        /// changes, so binding IdCustomer to 0 initially never pushes anything to the view model.
        /// </summary>
        public static readonly DependencyProperty IdDokumentRechnungProperty = DependencyProperty.Register("IdDokumentRechnung", typeof(int), typeof(Skonto), new PropertyMetadata(0, IdDokumentRechnungChanged));
        public static readonly DependencyProperty IdCustomerProperty = DependencyProperty.Register("IdCustomer", typeof(int), typeof(Skonto), new PropertyMetadata(0, IdCustomerChanged));
        public static readonly DependencyProperty SkontoAktivProperty = DependencyProperty.Register("SkontoAktiv", typeof(bool), typeof(Skonto), new PropertyMetadata(false, SkontoAktivChanged));
        
        public void SubscribeToChanges(EventHandler<PropertyChangedEventArgs> handler)
        {
            // The weak event manager registers the handler so that the subscription alone does not
            // keep the subscriber alive.
            PropertyChangedEventManager.AddHandler(_viewModel, handler, "");
        }

        private static void IdCustomerChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // The as-cast guard makes the callback a no-op for any other DependencyObject; the
            // property getter already returns the new value here.
            var self = dependencyObject as Skonto;
            if (self != null)
            {
                self._viewModel.CustomerId = self.IdCustomer;
            }
        }

        private static void SkontoAktivChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var self = dependencyObject as Skonto;
            if (self != null)
            {
                self._viewModel.SkontoAktiv = self.SkontoAktiv;
            }
        }

        private static void IdDokumentRechnungChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var self = dependencyObject as Skonto;
            if (self != null)
            {
                self._viewModel.DokumentId = self.IdDokumentRechnung;
            }
        }

        public string GetLlText(decimal betrag, DateTime? datum)
        {
            return _viewModel.GetLlString(betrag, datum);
        }

        public void FirmenstandardsBenutzen()
        {
            _viewModel.KundeAufStandardZuruecksetzen();
        }

        public void DokumentAenderungDurchfuehren(bool customerLaden = false)
        {
            _viewModel.DokumentAenderungDurchfuehren(customerLaden);
        }

        public void KundenAenderungDurchfuehren()
        {
            _viewModel.KundeAenderungDurchfuehren();
        }

        public void Speichern()
        {
            _viewModel.Speichern();
        }
    }
}
