namespace WelleNex
{
    /// <summary>
    /// Die Auswertungen der Umsatzstatistik: je Art wählen die Ustat-Klassen ihre Zeilen und
    /// ListLabelHandler die Druckvorlage (Artikel, Kunden, Zahlungen).
    /// </summary>
    public enum DruckJobStatistik
    {
        BesteArtikel,
        EinzelnerArtikel,
        ArtikelgruppeSummiert,
        ArtikelProGruppe,
        BesteKunde,
        EinzelnerKunde,
        KundenGruppe,
        ArtikelProKunde,
        ZahlungenOffenPosten,
        ZahlungenEingaenge,
        ZahlungenAusgaenge
    }
}
