namespace WelleNex.Wizard
{
    /// <summary>
    /// Die Art des Dokuments, das der Assistent bearbeitet.
    /// </summary>
    public enum DokumentArt
    {
        Keines,
        Rechnung,
        Lieferschein,
        Angebot,
        Auftrag,
        Bestellung,
        Gutschrift
    }
}
