using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Eine Einstellung der Datenbank: Wert Val unter Abschnitt Section und Schlüssel Key.
    /// </summary>
    [Serializable]
    public class Setting : Tabelleneintrag
    {
        public string Section { get; set; }

        public string Key { get; set; }

        public string Val { get; set; }
    }
}
