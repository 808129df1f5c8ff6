/*
 * Edits one dunning step, level 1 to 4, of the shared settings held in
 * Einstellungen.Settings.Instance. The section string given to the constructor picks the level.
 * The constructor loads that step into the text boxes and the two rich-text controls. The save
 * button builds a new step from those controls and stores it under the same level. The
 * parameterless constructor sets no section, so nothing is loaded and saving does nothing.
 */
#region

using System.Windows;

#endregion

namespace WelleNex.Settings
{
    /// <summary>
    ///     Interaktionslogik für mahnungen.xaml
    /// </summary>
    public partial class Mahnungen
    {
        /// <summary>
        /// Set once at construction, so one view instance only ever reads and writes a single
        /// dunning level.
        /// </summary>
        private readonly string _currentSection;
        #region Konstruktor

        public Mahnungen()
        {
            InitializeComponent();
        }

        public Mahnungen(string section)
        {
            _currentSection = section;
            // InitializeComponent has to run before FillFields, because the named controls that
            // FillFields writes to are created there.
            InitializeComponent();
            FillFields();
        }

        #endregion

        #region Methoden

        private void FillFields()
        {
            if (string.IsNullOrEmpty(_currentSection)) return;
            // Only the four exact names match; for example "Mahnschritt2" loads level 2, while any
            // other string loads nothing.
            switch (_currentSection)
            {
                case "Mahnschritt1":
                    FillMahnTextBoxesAndContentControl(1);
                    break;

                case "Mahnschritt2":
                    FillMahnTextBoxesAndContentControl(2);
                    break;

                case "Mahnschritt3":
                    FillMahnTextBoxesAndContentControl(3);
                    break;

                case "Mahnschritt4":
                    FillMahnTextBoxesAndContentControl(4);
                    break;
            }
        }

        private void FillMahnTextBoxesAndContentControl(int level)
        {
            var selectedMahnStep = Einstellungen.Settings.Instance.GetMahnSchrittByLevel(level);

            TextBoxMahnschrittBezeichnung.Text = selectedMahnStep.Bezeichnung;
            // The numbers are formatted with CultureBindingHelper.CurrentCulture, so the decimal
            // separator follows that culture.
            TextBoxFrist.Text = selectedMahnStep.Frist.ToString(CultureBindingHelper.CurrentCulture);
            TextBoxMahnspesen.Text = selectedMahnStep.Mahnspesen.ToString(CultureBindingHelper.CurrentCulture);
            TextBoxVerzugszinsen.Text = selectedMahnStep.Verzugszinsen.ToString(CultureBindingHelper.CurrentCulture);

            ContentControlRtfZb.Text = selectedMahnStep.Bedingungen;
            ContentControlRtfVt.Text = selectedMahnStep.Vortext;
        }

        private void SetFieldsMahnTextBoxesAndContentControl(int level)
        {
            // A new step object is built from the controls, and the loaded one is not changed; a
            // numeric box whose Value is null is stored as 0.
            var mahnschritt = new WelleNex.Mahnungen.Mahnschritt
            {
                Level = level,
                Bezeichnung = TextBoxMahnschrittBezeichnung.Text,
                Frist = TextBoxFrist.Value ?? 0,
                Mahnspesen = TextBoxMahnspesen.Value ?? 0,
                Verzugszinsen = TextBoxVerzugszinsen.Value ?? 0,
                Vortext = ContentControlRtfVt.Text,
                Bedingungen = ContentControlRtfZb.Text
            };
            Einstellungen.Settings.Instance.SetMahnSchrittByLevel(level, mahnschritt);
        }

        private void SetFields()
        {
            // Matches FillFields case by case; a null or unknown section matches no case, so
            // nothing is saved.
            switch (_currentSection)
            {
                case "Mahnschritt1":
                    SetFieldsMahnTextBoxesAndContentControl(1);
                    break;

                case "Mahnschritt2":
                    SetFieldsMahnTextBoxesAndContentControl(2);
                    break;

                case "Mahnschritt3":
                    SetFieldsMahnTextBoxesAndContentControl(3);
                    break;

                case "Mahnschritt4":
                    SetFieldsMahnTextBoxesAndContentControl(4);
                    break;
            }
        }

        #endregion

        #region UI EVENTS

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            SetFields();
        }

        #endregion
    }
}
