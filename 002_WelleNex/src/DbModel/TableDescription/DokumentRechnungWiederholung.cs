using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Die Wiederholung einer Rechnung: alle Abstand Monate oder Jahre (Zeit "Monate" oder "Jahre").
    /// </summary>
    [Serializable]
    public class DokumentRechnungWiederholung : Tabelleneintrag
    {
        public int ID_DokumentRechnung { get; set; }

        public string Zeit { get; set; }

        public int Abstand { get; set; }
    }
}
