namespace WelleNex.Mirage
{
    /// <summary>
    /// Die Ansichten des Lizenzfensters MirageStart.
    /// </summary>
    public enum MirageAnsicht
    {
        Keine,
        Abgelaufen,
        AktivierenError,
        ModuleAktivieren,
        LizenzAktivieren,
        DemoVersion,
        Upgrade,
        Gesperrt
    }
}
