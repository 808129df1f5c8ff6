using System.Collections.Generic;
using WelleNex._Resources.Languages;

namespace WelleNex.DbModel.StaticLinklists
{
    /// <summary>
    /// Wann der Nummernkreis einer Kasse neu bei 1 beginnt. KassenbuchKasse.ResetStyle ist der
    /// Index in ResetStyleItemSource: 0 nie, 1 jährlich, 2 monatlich.
    /// </summary>
    public static class ResetStyle
    {
        /// <summary>
        /// Die Texte in der Sprache des Programms, in der Reihenfolge der Indizes.
        /// </summary>
        public static List<string> ResetStyleItemSource
        {
            get { return new List<string> { Strings.NIE, Strings.JAEHRLICH, Strings.MONATLICH }; }
        }
    }
}
