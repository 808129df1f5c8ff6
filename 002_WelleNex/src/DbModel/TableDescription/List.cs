using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Ein Eintrag einer Auswahlliste (Section), etwa eine Zahlungsart mit ihrem Buchhaltungskonto.
    /// </summary>
    [Serializable]
    public class List : Tabelleneintrag
    {
        public string Section { get; set; }

        public string Val { get; set; }

        public string Buchhaltungskonto { get; set; }
    }
}
