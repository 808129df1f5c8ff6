namespace WelleNex.Mahnungen
{
    /// <summary>
    /// Eine Stufe des Mahnwesens: Texte, Zahlungsfrist in Tagen, Spesen und Verzugszinsen.
    /// </summary>
    public class Mahnschritt
    {
        public Mahnschritt()
        {
            Bezeichnung = "";
            Vortext = "";
            Bedingungen = "";
        }

        public int Level { get; set; }

        public string Bezeichnung { get; set; }

        public string Vortext { get; set; }

        public string Bedingungen { get; set; }

        public int Frist { get; set; }

        public decimal Mahnspesen { get; set; }

        public decimal Verzugszinsen { get; set; }
    }
}
