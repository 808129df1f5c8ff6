namespace WelleNex.Settings
{
    /// <summary>
    /// Der Wechsel des Mandanten im laufenden Programm.
    /// </summary>
    public class Mandanten
    {
        private static readonly Mandanten _instance = new Mandanten();

        private Mandanten()
        {
        }

        public static Mandanten Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Die Daten aller Seiten hängen am Mandanten, daher startet das Programm neu; beim Start
        /// wählt man in MandantenStart den Mandanten erneut.
        /// </summary>
        public void ChangeMandant()
        {
            Neustart();
        }

        private static void Neustart()
        {
            App.Restart();
        }
    }
}
