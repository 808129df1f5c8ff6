namespace WelleNex.Settings.MitarbeiterZeiterfassung
{
    /// <summary>
    /// Die Tätigkeiten der Zeiterfassung mit ihrem Bild: jeder Name ist der Name des Bildes in
    /// Properties.Resources. Die Werte laufen ohne Lücke ab 0.
    /// </summary>
    public enum TaskImg
    {
        Telefon,
        Besprechung,
        Kundenbesuch,
        Fahrt,
        Buero,
        Werkstatt,
        Schulung,
        Pause
    }
}
