using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Die Provision eines Mitarbeiters auf eine Rechnung (ProvisionTyp 0) oder eine ihrer Positionen.
    /// </summary>
    [Serializable]
    public class Provision : Tabelleneintrag
    {
        public int ID_DokumentRechnung { get; set; }

        public int ID_DokumentRechnungPosition { get; set; }

        public int ID_Employee { get; set; }

        public decimal Prozent { get; set; }

        public decimal Provisionsbetrag { get; set; }

        public DateTime? Verrechnungsdatum { get; set; }

        public int ProvisionTyp { get; set; }
    }
}
