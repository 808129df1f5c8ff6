using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Zeigt ein Dokument für sich: Kopf, Positionen, Summen und seinen Verlauf.
    /// </summary>
    public partial class DokumentEinzelnView
    {
        public DokumentEinzelnView(Dokument dokument)
        {
            DataContext = dokument;
            InitializeComponent();
        }
    }
}
