namespace WelleNex.Wizard
{
    /// <summary>
    /// Der Zahlungsstatus einer Rechnung (Dokument.Status); 1 ist bezahlt, wie
    /// DokumentRechnung.IstRechnungBezahlt ihn prüft; teilbezahlt bleibt offen (3), 2 ist storniert.
    /// </summary>
    public enum DokumentStatus
    {
        Bezahlt = 1,
        Teilbezahlt = 3
    }
}
