namespace WelleNex.Wizard
{
    /// <summary>
    /// Der Zahlungsstatus einer Rechnung (Dokument.Status); 1 ist bezahlt, wie
    /// DokumentRechnung.IstRechnungBezahlt ihn prüft, offen ist 3.
    /// </summary>
    public enum DokumentStatus
    {
        Bezahlt = 1,
        Teilbezahlt = 2
    }
}
