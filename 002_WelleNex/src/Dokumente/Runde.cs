using System;

namespace WelleNex.Dokumente
{
    /// <summary>
    /// Rundung von Beträgen auf Cent, kaufmännisch (0,005 wird 0,01).
    /// </summary>
    public static class Runde
    {
        public static decimal Betrag(decimal wert)
        {
            return Math.Round(wert, 2, MidpointRounding.AwayFromZero);
        }
    }
}
