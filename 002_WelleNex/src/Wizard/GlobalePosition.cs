namespace WelleNex.Wizard
{
    /// <summary>
    /// Die Menge eines Artikels über alle Positionen eines Dokuments, für den Lagerabgleich.
    /// </summary>
    public class GlobalePosition
    {
        public int ArtikelId { get; set; }

        public decimal ArtikelMenge { get; set; }
    }
}
