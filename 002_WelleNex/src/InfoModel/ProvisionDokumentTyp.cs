namespace WelleNex.InfoModel
{
    /// <summary>
    /// Worauf die Provision einer Rechnung berechnet wird: auf den Deckungsbeitrag (Netto ohne
    /// Versand minus Einkauf) oder auf die Rechnungssumme (Netto ohne Versand).
    /// </summary>
    public enum ProvisionDokumentTyp
    {
        Deckungsbeitrag,
        Rechnungssumme
    }
}
