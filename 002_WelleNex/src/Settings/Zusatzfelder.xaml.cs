/*
 * Lets a user edit one of four groups of ten text settings through ten shared text boxes.
 * FillFields copies the chosen group from the shared Settings.Instance into the boxes and
 * remembers which group it loaded. The save handler then writes the box contents back into that
 * same group by calling SetFields. FillFields should therefore run before the first save, and each
 * later call switches which group a save overwrites.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using WelleNex.Einstellungen;
using Binding = System.Windows.Data.Binding;
using TextBox = System.Windows.Controls.TextBox;

namespace WelleNex.Settings
{
    using Settings = WelleNex.Einstellungen.Settings;

    /// <summary>
    /// Interaction logic for Zusatzfelder.xaml
    /// </summary>
    public partial class Zusatzfelder : UserControl
    {
        /// <summary>
        /// Records the group last loaded by FillFields, so the save handler knows which group of
        /// settings to write back to. Until FillFields runs, it holds the enum's default (zero)
        /// value, so a save writes to whichever group has that value, or to none if no case matches
        /// it.
        /// </summary>
        private EinstellungenNurEine.ZusatzfelderTypes _currentSection;

        /// <summary>
        /// The control starts with empty boxes and no chosen group; a caller fills it through
        /// FillFields.
        /// </summary>
        public Zusatzfelder()
        {
            // Builds the text boxes declared in the markup, so FillFields and SetFields can only
            // work on them after this call has run.
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the contents of all ten boxes with the values of one group, so unsaved edits to
        /// the group shown before are lost. For example, calling it with ZusatzfelderLieferanten
        /// puts ZusatzfeldLieferant1 through ZusatzfeldLieferant10 into boxes 1 to 10.
        /// </summary>
        public void FillFields(EinstellungenNurEine.ZusatzfelderTypes section)
        {
            // The group is stored before the switch, so even a value that matches no case becomes
            // the target of the next save.
            _currentSection = section;
            // A section matching none of the four cases leaves the boxes holding their previous
            // text.
            switch (section)
            {
                // Box n always maps to setting n of the group. SetFields uses the same order, so
                // changing a pairing here without the matching change there would save values into
                // the wrong setting.
                case EinstellungenNurEine.ZusatzfelderTypes.ZusatzfelderKunden:
                    this.TextBoxZusatzfeld1.Text = Settings.Instance.ZusatzfeldKunde1;
                    this.TextBoxZusatzfeld2.Text = Settings.Instance.ZusatzfeldKunde2;
                    this.TextBoxZusatzfeld3.Text = Settings.Instance.ZusatzfeldKunde3;
                    this.TextBoxZusatzfeld4.Text = Settings.Instance.ZusatzfeldKunde4;
                    this.TextBoxZusatzfeld5.Text = Settings.Instance.ZusatzfeldKunde5;
                    this.TextBoxZusatzfeld6.Text = Settings.Instance.ZusatzfeldKunde6;
                    this.TextBoxZusatzfeld7.Text = Settings.Instance.ZusatzfeldKunde7;
                    this.TextBoxZusatzfeld8.Text = Settings.Instance.ZusatzfeldKunde8;
                    this.TextBoxZusatzfeld9.Text = Settings.Instance.ZusatzfeldKunde9;
                    this.TextBoxZusatzfeld10.Text = Settings.Instance.ZusatzfeldKunde10;
                    break;
                case EinstellungenNurEine.ZusatzfelderTypes.ZusatzfelderLieferanten:
                    this.TextBoxZusatzfeld1.Text = Settings.Instance.ZusatzfeldLieferant1;
                    this.TextBoxZusatzfeld2.Text = Settings.Instance.ZusatzfeldLieferant2;
                    this.TextBoxZusatzfeld3.Text = Settings.Instance.ZusatzfeldLieferant3;
                    this.TextBoxZusatzfeld4.Text = Settings.Instance.ZusatzfeldLieferant4;
                    this.TextBoxZusatzfeld5.Text = Settings.Instance.ZusatzfeldLieferant5;
                    this.TextBoxZusatzfeld6.Text = Settings.Instance.ZusatzfeldLieferant6;
                    this.TextBoxZusatzfeld7.Text = Settings.Instance.ZusatzfeldLieferant7;
                    this.TextBoxZusatzfeld8.Text = Settings.Instance.ZusatzfeldLieferant8;
                    this.TextBoxZusatzfeld9.Text = Settings.Instance.ZusatzfeldLieferant9;
                    this.TextBoxZusatzfeld10.Text = Settings.Instance.ZusatzfeldLieferant10;
                    break;
                case EinstellungenNurEine.ZusatzfelderTypes.ZusatzfelderSpediteure:
                    this.TextBoxZusatzfeld1.Text = Settings.Instance.ZusatzfeldSpediteur1;
                    this.TextBoxZusatzfeld2.Text = Settings.Instance.ZusatzfeldSpediteur2;
                    this.TextBoxZusatzfeld3.Text = Settings.Instance.ZusatzfeldSpediteur3;
                    this.TextBoxZusatzfeld4.Text = Settings.Instance.ZusatzfeldSpediteur4;
                    this.TextBoxZusatzfeld5.Text = Settings.Instance.ZusatzfeldSpediteur5;
                    this.TextBoxZusatzfeld6.Text = Settings.Instance.ZusatzfeldSpediteur6;
                    this.TextBoxZusatzfeld7.Text = Settings.Instance.ZusatzfeldSpediteur7;
                    this.TextBoxZusatzfeld8.Text = Settings.Instance.ZusatzfeldSpediteur8;
                    this.TextBoxZusatzfeld9.Text = Settings.Instance.ZusatzfeldSpediteur9;
                    this.TextBoxZusatzfeld10.Text = Settings.Instance.ZusatzfeldSpediteur10;
                    break;
                case EinstellungenNurEine.ZusatzfelderTypes.ZusatzfelderProdukte:
                    this.TextBoxZusatzfeld1.Text = Settings.Instance.ZusatzfeldProdukt1;
                    this.TextBoxZusatzfeld2.Text = Settings.Instance.ZusatzfeldProdukt2;
                    this.TextBoxZusatzfeld3.Text = Settings.Instance.ZusatzfeldProdukt3;
                    this.TextBoxZusatzfeld4.Text = Settings.Instance.ZusatzfeldProdukt4;
                    this.TextBoxZusatzfeld5.Text = Settings.Instance.ZusatzfeldProdukt5;
                    this.TextBoxZusatzfeld6.Text = Settings.Instance.ZusatzfeldProdukt6;
                    this.TextBoxZusatzfeld7.Text = Settings.Instance.ZusatzfeldProdukt7;
                    this.TextBoxZusatzfeld8.Text = Settings.Instance.ZusatzfeldProdukt8;
                    this.TextBoxZusatzfeld9.Text = Settings.Instance.ZusatzfeldProdukt9;
                    this.TextBoxZusatzfeld10.Text = Settings.Instance.ZusatzfeldProdukt10;
                    break;

            }
        }

        /// <summary>
        /// Mirrors FillFields: it writes the text of boxes 1 to 10 into settings 1 to 10 of the
        /// given group on Settings.Instance and leaves the other three groups untouched. The values
        /// are assigned exactly as typed, with no trimming or check, so an empty box stores an
        /// empty string.
        /// </summary>
        private void SetFields(EinstellungenNurEine.ZusatzfelderTypes section)
        {
            // A section matching none of the four cases writes nothing.
            switch (section)
            {
                // Each case overwrites all ten settings of its group at once, including those the
                // user did not change.
                case EinstellungenNurEine.ZusatzfelderTypes.ZusatzfelderKunden:
                    Settings.Instance.ZusatzfeldKunde1 = this.TextBoxZusatzfeld1.Text;
                    Settings.Instance.ZusatzfeldKunde2 = this.TextBoxZusatzfeld2.Text;
                    Settings.Instance.ZusatzfeldKunde3 = this.TextBoxZusatzfeld3.Text;
                    Settings.Instance.ZusatzfeldKunde4 = this.TextBoxZusatzfeld4.Text;
                    Settings.Instance.ZusatzfeldKunde5 = this.TextBoxZusatzfeld5.Text;
                    Settings.Instance.ZusatzfeldKunde6 = this.TextBoxZusatzfeld6.Text;
                    Settings.Instance.ZusatzfeldKunde7 = this.TextBoxZusatzfeld7.Text;
                    Settings.Instance.ZusatzfeldKunde8 = this.TextBoxZusatzfeld8.Text;
                    Settings.Instance.ZusatzfeldKunde9 = this.TextBoxZusatzfeld9.Text;
                    Settings.Instance.ZusatzfeldKunde10 = this.TextBoxZusatzfeld10.Text;
                    break;
                case EinstellungenNurEine.ZusatzfelderTypes.ZusatzfelderLieferanten:
                    Settings.Instance.ZusatzfeldLieferant1 = this.TextBoxZusatzfeld1.Text;
                    Settings.Instance.ZusatzfeldLieferant2 = this.TextBoxZusatzfeld2.Text;
                    Settings.Instance.ZusatzfeldLieferant3 = this.TextBoxZusatzfeld3.Text;
                    Settings.Instance.ZusatzfeldLieferant4 = this.TextBoxZusatzfeld4.Text;
                    Settings.Instance.ZusatzfeldLieferant5 = this.TextBoxZusatzfeld5.Text;
                    Settings.Instance.ZusatzfeldLieferant6 = this.TextBoxZusatzfeld6.Text;
                    Settings.Instance.ZusatzfeldLieferant7 = this.TextBoxZusatzfeld7.Text;
                    Settings.Instance.ZusatzfeldLieferant8 = this.TextBoxZusatzfeld8.Text;
                    Settings.Instance.ZusatzfeldLieferant9 = this.TextBoxZusatzfeld9.Text;
                    Settings.Instance.ZusatzfeldLieferant10 = this.TextBoxZusatzfeld10.Text;
                    break;
                case EinstellungenNurEine.ZusatzfelderTypes.ZusatzfelderSpediteure:
                    Settings.Instance.ZusatzfeldSpediteur1 = this.TextBoxZusatzfeld1.Text;
                    Settings.Instance.ZusatzfeldSpediteur2 = this.TextBoxZusatzfeld2.Text;
                    Settings.Instance.ZusatzfeldSpediteur3 = this.TextBoxZusatzfeld3.Text;
                    Settings.Instance.ZusatzfeldSpediteur4 = this.TextBoxZusatzfeld4.Text;
                    Settings.Instance.ZusatzfeldSpediteur5 = this.TextBoxZusatzfeld5.Text;
                    Settings.Instance.ZusatzfeldSpediteur6 = this.TextBoxZusatzfeld6.Text;
                    Settings.Instance.ZusatzfeldSpediteur7 = this.TextBoxZusatzfeld7.Text;
                    Settings.Instance.ZusatzfeldSpediteur8 = this.TextBoxZusatzfeld8.Text;
                    Settings.Instance.ZusatzfeldSpediteur9 = this.TextBoxZusatzfeld9.Text;
                    Settings.Instance.ZusatzfeldSpediteur10 = this.TextBoxZusatzfeld10.Text;
                    break;
                case EinstellungenNurEine.ZusatzfelderTypes.ZusatzfelderProdukte:
                    Settings.Instance.ZusatzfeldProdukt1 = this.TextBoxZusatzfeld1.Text;
                    Settings.Instance.ZusatzfeldProdukt2 = this.TextBoxZusatzfeld2.Text;
                    Settings.Instance.ZusatzfeldProdukt3 = this.TextBoxZusatzfeld3.Text;
                    Settings.Instance.ZusatzfeldProdukt4 = this.TextBoxZusatzfeld4.Text;
                    Settings.Instance.ZusatzfeldProdukt5 = this.TextBoxZusatzfeld5.Text;
                    Settings.Instance.ZusatzfeldProdukt6 = this.TextBoxZusatzfeld6.Text;
                    Settings.Instance.ZusatzfeldProdukt7 = this.TextBoxZusatzfeld7.Text;
                    Settings.Instance.ZusatzfeldProdukt8 = this.TextBoxZusatzfeld8.Text;
                    Settings.Instance.ZusatzfeldProdukt9 = this.TextBoxZusatzfeld9.Text;
                    Settings.Instance.ZusatzfeldProdukt10 = this.TextBoxZusatzfeld10.Text;
                    break;
            }
        }


        /// <summary>
        /// Event handler that saves the current box contents into the group last loaded, not into
        /// one picked at click time.
        /// </summary>
        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            // Uses the stored section rather than a parameter, so the target group is fixed by the
            // most recent FillFields call.
            this.SetFields(_currentSection);
        }
    }
}
