using System.Linq;
using WelleNex.DbModel.TableDescription;
using WelleNex.InfoModel;

namespace WelleNex.Apps.Commission
{
    /// <summary>
    /// Der Betrag der Provision auf eine Rechnung.
    /// </summary>
    public static class ProvisionBerechnung
    {
        /// <summary>
        /// The base is the net total minus shipping, and for Deckungsbeitrag minus the summed
        /// purchase cost of all positions. For example, net 1000, shipping 50, purchase 600 and
        /// 10% gives 0.10 × 350 = 35.00. A margin below zero gives a negative amount.
        /// Rounds to the culture's currency digits, with halves going away from zero. With 2
        /// digits, 5% of 123.45 = 6.1725 becomes 6.17, and 0.125 becomes 0.13.
        /// </summary>
        public static decimal Provisionsbetrag(Dokument dokument, decimal prozent, ProvisionDokumentTyp typ)
        {
            decimal betrag = prozent / 100M *
                             (ProvisionDokumentTyp.Deckungsbeitrag == typ ?
                             dokument.SummeNetto - dokument.VersandkostenNetto - dokument.Positionen.Sum(pos => pos.SummeEinkauf) :
                             dokument.SummeNetto - dokument.VersandkostenNetto);

            return System.Math.Round(betrag, CultureBindingHelper.CurrentCulture.NumberFormat.CurrencyDecimalDigits, System.MidpointRounding.AwayFromZero);
        }
    }
}
