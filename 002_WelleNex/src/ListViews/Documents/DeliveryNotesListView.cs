using System.Linq;
using System.Windows;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Wizard;
using WelleNex._Resources.Languages;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Die Liste der Lieferscheine; angehakte Lieferscheine eines Kunden werden eine Sammelrechnung.
    /// </summary>
    public class DeliveryNotesListView : DokumentListView<DokumentLieferschein>
    {
        private static DeliveryNotesListView _instance;

        private DeliveryNotesListView()
            : base(StaticTables.Lieferscheine, DbModel.DAL.DokumentLieferschein.UpdateInsertDelete, () => new DokumentLieferschein(true), dokument => new DokumentLieferschein(dokument))
        {
            AuswahlSpalte("FuerSammelrechnungAusgewaehlt");
            ButtonSammelrechnung.Visibility = Visibility.Visible;
            ButtonSammelrechnung.Click += (sender, e) => Sammelrechnung();
        }

        public static DeliveryNotesListView Instance
        {
            get { return _instance ?? (_instance = new DeliveryNotesListView()); }
        }

        public DokumentLieferschein SelectedLieferschein
        {
            get { return Ausgewaehlt; }
            set { Ausgewaehlt = value; }
        }

        /// <summary>
        /// Eine neue Sammelrechnung aus den angehakten Lieferscheinen, im Assistenten.
        /// </summary>
        private void Sammelrechnung()
        {
            var lieferscheine = StaticTables.Lieferscheine.Collection.Where(lieferschein => lieferschein.FuerSammelrechnungAusgewaehlt == true).ToList();
            if (lieferscheine.Count == 0)
                return;

            if (!DokumentRechnung.VonEinemKunden(lieferscheine))
            {
                MeldeMehrereKunden(Strings.NEUE_SAMMELRECHNUNG);
                return;
            }
            // Die Lieferscheine haben die Ware schon abgebucht: die Übernahme aus einem Lieferschein
            // hält die Lagerkontrolle der Rechnung an.
            WizardPage.Zeige(new BodyWizardViewModel(DokumentRechnung.CreateSammelrechnung(lieferscheine))
            {
                CopyActionLog = ActionLog.CreateLog(lieferscheine[0], null, ActionLog.ActionLogTask.Uebernahme)
            });
        }
    }
}
