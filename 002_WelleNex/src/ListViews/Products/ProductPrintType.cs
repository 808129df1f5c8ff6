namespace WelleNex.ListViews.Products
{
    /// <summary>
    /// Die Artikellisten, die die Schaltfläche Drucken der Artikelliste druckt.
    /// </summary>
    public enum ProductPrintType
    {
        Verkaufsliste,
        Inventurliste,
        Lagerbewegungen,
        NachbestellungsListe
    }
}
