using System.Windows;
using System.Windows.Controls;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Extensions
{
    /// <summary>
    /// Ein Text des Dokuments (Zahlungsbedingungen, Extratext, Vortext, Schlusstext) mit den
    /// Textbausteinen seiner Art zur Auswahl.
    /// </summary>
    public partial class TextbausteineUserControl
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string),
            typeof(TextbausteineUserControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty DokumentProperty = DependencyProperty.Register("Dokument", typeof(Dokument),
            typeof(TextbausteineUserControl));

        public TextbausteineUserControl()
        {
            InitializeComponent();
        }

        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Das Dokument, dessen Art die Textbausteine bestimmt.
        /// </summary>
        public Dokument Dokument
        {
            get { return (Dokument) GetValue(DokumentProperty); }
            set { SetValue(DokumentProperty, value); }
        }

        /// <summary>
        /// Welche Art Text das Feld hält.
        /// </summary>
        public StandardText.StandardTextType TextTyp { get; set; }

        // Die Bausteine werden beim Aufklappen gelesen, so gelten auch neu angelegte
        private void ComboBoxTextbausteine_DropDownOpened(object sender, System.EventArgs e)
        {
            ComboBoxTextbausteine.ItemsSource = Dokument == null
                ? null
                : DbModel.DAL.DalBase.SQL_select<StandardText>("SELECT * FROM StandardText WHERE Dokument = ? AND Typ = ?", Dokument.GetType().Name, (int) TextTyp);
        }

        private void ComboBoxTextbausteine_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var baustein = ComboBoxTextbausteine.SelectedItem as StandardText;
            if (baustein == null)
                return;

            Text = baustein.Value;
            ComboBoxTextbausteine.SelectedItem = null;
        }
    }
}
