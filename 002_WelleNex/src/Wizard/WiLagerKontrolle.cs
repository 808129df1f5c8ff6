using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Die Lagerkontrolle beim Speichern einer Rechnung, eines Lieferscheins oder einer Gutschrift:
    /// zeigt je Lagerartikel, wie sich der Bestand ändert, und gibt die Änderungen nach der
    /// Bestätigung als Lagerbewegungen dem Dokument mit, das sie beim Speichern bucht.
    /// </summary>
    public class WiLagerKontrolle
    {
        private static WiLagerKontrolle _instance;

        public static WiLagerKontrolle Instance
        {
            get { return _instance ?? (_instance = new WiLagerKontrolle()); }
        }

        /// <summary>
        /// Ob die letzte Kontrolle bestätigt wurde.
        /// </summary>
        public bool DialogResult { get; private set; }

        /// <summary>
        /// Eine Rechnung gibt Ware ab; wurde sie aus einem Lieferschein erstellt (copyLog), hat der
        /// die Ware schon abgebucht.
        /// </summary>
        public void ShowDialog(DokumentRechnung neu, DokumentRechnung alt, ActionLog copyLog, bool fertigerstellen)
        {
            if (copyLog != null && copyLog.Source_ID_DokumentLieferschein > 0)
            {
                DialogResult = true;
                return;
            }
            Kontrolle(neu.Positionen, fertigerstellen ? null : alt.Positionen, false, neu.ProductMovements);
        }

        public void ShowDialog(DokumentLieferschein neu, DokumentLieferschein alt, ActionLog copyLog, bool fertigerstellen)
        {
            Kontrolle(neu.Positionen, fertigerstellen ? null : alt.Positionen, false, neu.ProductMovements);
        }

        /// <summary>
        /// Eine Gutschrift nimmt Ware zurück.
        /// </summary>
        public void ShowDialog(DokumentGutschrift neu, DokumentGutschrift alt, ActionLog copyLog, bool fertigerstellen)
        {
            Kontrolle(neu.Positionen, fertigerstellen ? null : alt.Positionen, true, neu.ProductMovements);
        }

        private void Kontrolle(IEnumerable<DokumentPosition> neu, IEnumerable<DokumentPosition> alt, bool zugang, ObservableCollection<ProductMovement> bewegungen)
        {
            var neueBewegungen = Lagerbewegungen(neu, alt, zugang);
            var dialog = new LagerKontrolleView(neueBewegungen);
            DialogResult = dialog.ShowDialog() == true;
            if (!DialogResult)
                return;

            foreach (var bewegung in neueBewegungen)
                bewegungen.Add(bewegung);
        }

        /// <summary>
        /// Die Lagerbewegungen vom alten zum neuen Stand der Positionen (alt null: ein neues
        /// Dokument, alles wird gebucht): je Lagerartikel die Summe der Mengen ohne
        /// Alternativpositionen; was mehr geworden ist, geht ab (bei einem Zugang zu), was weniger
        /// geworden ist, umgekehrt.
        /// </summary>
        public static List<ProductMovement> Lagerbewegungen(IEnumerable<DokumentPosition> neu, IEnumerable<DokumentPosition> alt, bool zugang)
        {
            var mengen = new Dictionary<int, decimal>();
            foreach (var position in LagerPositionen(neu))
                mengen[position.ID_Product] = (mengen.ContainsKey(position.ID_Product) ? mengen[position.ID_Product] : 0) + position.Menge;
            foreach (var position in LagerPositionen(alt))
                mengen[position.ID_Product] = (mengen.ContainsKey(position.ID_Product) ? mengen[position.ID_Product] : 0) - position.Menge;

            return mengen.Where(menge => menge.Value != 0).Select(menge => new ProductMovement
            {
                ID_Product = menge.Key,
                Incoming = zugang == menge.Value > 0,
                Quantity = menge.Value > 0 ? menge.Value : -menge.Value
            }).ToList();
        }

        private static IEnumerable<DokumentPosition> LagerPositionen(IEnumerable<DokumentPosition> positionen)
        {
            return (positionen ?? Enumerable.Empty<DokumentPosition>())
                .Where(p => p.Product != null && p.Product.UseStock && !p.IsAlternativposition);
        }
    }
}
