/*
 * Shows the settings window: a list of page names on the left and the chosen page on the right.
 * Each name is paired with a factory that returns the page. Selecting a name runs its factory and
 * moves the page into the central content area. Most factories return shared single instances,
 * while the reminder-level pages are new on every selection. The four additional-field pages share
 * one Zusatzfelder control that is refilled for its kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using WelleNex.Extensions;
using WelleNex.Settings.MitarbeiterZeiterfassung;

namespace WelleNex.Settings
{
    /// <summary>
    /// Das Einstellungsfenster: links die Namen der Seiten, rechts die gewählte Seite.
    /// </summary>
    public partial class EinstellungenStart : WellenexWindow
    {
        /// <summary>
        /// One control serves all four additional-field pages; ZusatzfelderSeite refills it for the
        /// chosen kind before it is shown.
        /// </summary>
        private readonly Zusatzfelder _zusatzfelder = new Zusatzfelder();

        /// <summary>
        /// Name and page factory pairs; a list index here matches the index of the same name in
        /// ListBoxSeiten.
        /// </summary>
        private readonly List<KeyValuePair<string, Func<UserControl>>> _seiten;

        public EinstellungenStart()
        {
            InitializeComponent();

            // Die Seiten in der Reihenfolge der Liste; eine weitere Seite ist eine weitere Zeile.
            _seiten = new List<KeyValuePair<string, Func<UserControl>>>
            {
                Seite("Farbauswahl", () => Themes.Instance),
                Seite("Zusatzfelder Kunden", () => ZusatzfelderSeite(EinstellungenNurEine.ZusatzfelderTypes.ZusatzfelderKunden)),
                Seite("Zusatzfelder Lieferanten", () => ZusatzfelderSeite(EinstellungenNurEine.ZusatzfelderTypes.ZusatzfelderLieferanten)),
                Seite("Zusatzfelder Spediteure", () => ZusatzfelderSeite(EinstellungenNurEine.ZusatzfelderTypes.ZusatzfelderSpediteure)),
                Seite("Zusatzfelder Produkte", () => ZusatzfelderSeite(EinstellungenNurEine.ZusatzfelderTypes.ZusatzfelderProdukte)),
                Seite("Druckkopien", () => Druck.DruckKopien.Instance),
                Seite("Druckvorlagen", () => Druck.Druckvorlagen.Instance),
                Seite("E-Mail-Konto", () => EmailKonto.Instance),
                Seite("Online", () => Online.Instance),
                Seite("Urlaub", () => HolidayView.Instance),
                Seite("Abwesenheiten", () => AbsenteeismView.Instance),
                Seite("Nummernvergabe", () => FirmaNummernvergabe.Instance),
                Seite("Mahnstufe 1", () => new Mahnungen("Mahnschritt1")),
                Seite("Mahnstufe 2", () => new Mahnungen("Mahnschritt2")),
                Seite("Mahnstufe 3", () => new Mahnungen("Mahnschritt3")),
                Seite("Mahnstufe 4", () => new Mahnungen("Mahnschritt4")),
                Seite("Tätigkeiten", () => TaskView.Instance),
            };

            // Names are projected in list order, so ListBoxSeiten.SelectedIndex can index _seiten
            // directly.
            ListBoxSeiten.ItemsSource = _seiten.Select(s => s.Key).ToList();
            // Selects the first name, "Farbauswahl", when the window opens.
            ListBoxSeiten.SelectedIndex = 0;
        }

        private static KeyValuePair<string, Func<UserControl>> Seite(string name, Func<UserControl> seite)
        {
            return new KeyValuePair<string, Func<UserControl>>(name, seite);
        }

        /// <summary>
        /// FillFields runs on every selection, so switching from customers to suppliers shows the
        /// supplier fields in the same control.
        /// </summary>
        private UserControl ZusatzfelderSeite(EinstellungenNurEine.ZusatzfelderTypes typ)
        {
            _zusatzfelder.FillFields(typ);
            return _zusatzfelder;
        }

        /// <summary>
        /// Zeigt die gewählte Seite. Eine Seite gibt es nur einmal; zeigt sie noch ein anderes
        /// Fenster, wird sie dort herausgenommen.
        /// </summary>
        private void ListBoxSeiten_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The index is -1 when the selection is cleared; there is then no page to show.
            if (ListBoxSeiten.SelectedIndex < 0)
                return;

            // The factory runs on each selection; for "Mahnstufe 1" to "4" this builds a new
            // Mahnungen for the named step every time.
            var seite = _seiten[ListBoxSeiten.SelectedIndex].Value();
            var bisher = seite.Parent as ContentControl;
            // Content is not cleared when the page already sits in ContentControlCentral, for
            // example when moving between two additional-field kinds that share one control.
            if (bisher != null && bisher != ContentControlCentral)
                bisher.Content = null;
            ContentControlCentral.Content = seite;
        }
    }
}
