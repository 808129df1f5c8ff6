using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Vortext, Extratext, Zahlungsbedingungen und Schlusstext eines Dokuments (Dokument = Name der Dokumentklasse).
    /// </summary>
    [Serializable]
    public class DokumentText : Tabelleneintrag
    {
        public string Dokument { get; set; }

        public int ID_Dokument { get; set; }

        public string Vortext { get; set; }

        public string ExtraText { get; set; }

        public string ZahlungsBedingungen { get; set; }

        public string Schlusstext { get; set; }
    }
}
