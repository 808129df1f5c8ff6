namespace WelleNex.Credentials
{
    /// <summary>
    /// Ein Zusatzpaket des Programms, das eine Lizenz (oder die Testversion) freischaltet.
    /// </summary>
    public class Zusatzpaket
    {
        public Zusatzpaket(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public bool Aktiv { get; set; }
    }
}
