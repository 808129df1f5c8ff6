using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Ob eine Rechnung oder Gutschrift an die Buchhaltung übertragen wurde.
    /// </summary>
    [Serializable]
    public class FibuUebertragung : Tabelleneintrag
    {
        public int ID_DokumentRechnung { get; set; }

        public int ID_DokumentGutschrift { get; set; }

        public bool IstUebertragen { get; set; }
    }
}
