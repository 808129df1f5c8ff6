namespace WelleNex.Wizard
{
    /// <summary>
    /// Die Seiten des Dokument-Assistenten; Letzte kehrt zur vorigen Seite zurück.
    /// </summary>
    public enum BodyWizardViewContent
    {
        General,
        Customer,
        Product,
        Versandkosten,
        Rabatt,
        AbZuSchlag,
        Anzahlung,
        Wiederholung,
        Provision,
        Letzte
    }
}
