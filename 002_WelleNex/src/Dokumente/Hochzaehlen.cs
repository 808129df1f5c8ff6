using System;
using System.Text.RegularExpressions;
using WelleNex._Resources.Languages;

namespace WelleNex.Dokumente
{
    /// <summary>
    /// Zählt eine Nummer eines Nummernkreises weiter: die letzte Ziffernfolge im Text wird um eins
    /// erhöht, führende Nullen bleiben ("RE-0099" wird "RE-0100"). Ein Text ohne Ziffern bekommt
    /// eine 1 angehängt.
    /// </summary>
    public class Hochzaehlen
    {
        public Hochzaehlen(string sourceString)
        {
            SourceString = sourceString ?? "";
        }

        /// <summary>
        /// Die Nummer; nach Increment die erhöhte.
        /// </summary>
        public string SourceString { get; private set; }

        public string Increment()
        {
            var ziffern = Regex.Match(SourceString, @"\d+(?=\D*$)");
            if (!ziffern.Success)
            {
                SourceString += "1";
                return SourceString;
            }

            var zahl = ziffern.Value.ToCharArray();
            var stelle = zahl.Length - 1;
            while (stelle >= 0 && zahl[stelle] == '9')
                zahl[stelle--] = '0';
            var erhoeht = stelle < 0 ? "1" + new string(zahl) : new string(zahl);
            if (stelle >= 0)
                erhoeht = erhoeht.Substring(0, stelle) + (char)(zahl[stelle] + 1) + erhoeht.Substring(stelle + 1);

            SourceString = SourceString.Substring(0, ziffern.Index) + erhoeht + SourceString.Substring(ziffern.Index + ziffern.Length);
            return SourceString;
        }

        /// <summary>
        /// Die Frage, ob die Nummernfolge auf die eingegebene Nummer umgestellt werden soll, mit den
        /// drei Nummern, die danach folgen würden.
        /// </summary>
        public static string GetMessageBoxTextWithExamples(string eingegeben, string erwartet)
        {
            var folge = new Hochzaehlen(eingegeben);
            return String.Format(Strings.NUMMERNAENDERUNG_MIT_DREI_BEISPIELEN, eingegeben, erwartet, folge.Increment(), folge.Increment(), folge.Increment());
        }
    }
}
