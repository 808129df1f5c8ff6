namespace WelleNex
{
    /// <summary>
    /// Die Seiten, die das Hauptfenster Start im Seitenbereich zeigt. Jede Seite trägt hier ihren
    /// Namen und in Start.Seiten ihre Zeile ein.
    /// </summary>
    public enum SwitchContentType
    {
        /// <summary>
        /// Keine eigene Seite: zurück zur zuletzt gezeigten Seite.
        /// </summary>
        Last,

        /// <summary>
        /// Die Startseite: obere Leiste und Seitenmenü ohne Seiteninhalt.
        /// </summary>
        Home,

        ProductsData,

        /// <summary>
        /// Die Artikelliste mit ihrer Leiste.
        /// </summary>
        ProductsList,

        Offers,
        OrderConfirmations,
        Orders,
        Invoices,
        DeliveryNotes,
        CreditNotes,
        DocumentWizard
    }
}
