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

        /// <summary>
        /// Ein Einzelpreis als Text: mindestens zwei, höchstens vier Nachkommastellen, etwa
        /// 12,5 als "12,50" und 0,1255 als "0,1255".
        /// </summary>
        public static string Format(decimal wert)
        {
            return Math.Round(wert, 4, MidpointRounding.AwayFromZero).ToString("#,##0.00##");
        }
    }
}
