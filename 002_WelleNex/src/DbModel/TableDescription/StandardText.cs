using System;
using System.Linq;
using WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Ein Textbaustein für eine Dokumentart (Dokument = Name der Dokumentklasse); der als
    /// Standard markierte kommt in jedes neue Dokument dieser Art.
    /// </summary>
    [Serializable]
    public class StandardText : Tabelleneintrag
    {
        public enum StandardTextType
        {
            PayCondition,
            ExtraText,
            ShortText,
            EndText
        }

        private static readonly DalTable<StandardText> table = new DalTable<StandardText>("StandardText");

        public string Dokument { get; set; }

        /// <summary>
        /// Der StandardTextType als Zahl.
        /// </summary>
        public int Typ { get; set; }

        public bool Standard { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Der Standardtext der Art für die Dokumentklasse; null, wenn keiner festgelegt ist.
        /// </summary>
        public static StandardText GetDefaultStandardText(Type dokumentTyp, StandardTextType typ)
        {
            return table.Get("").FirstOrDefault(text => text.Standard && text.Dokument == dokumentTyp.Name && text.Typ == (int)typ);
        }
    }
}
