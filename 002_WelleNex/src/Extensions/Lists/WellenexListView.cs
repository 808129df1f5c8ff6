using System.Windows.Controls;

namespace WelleNex.Extensions.Lists
{
    /// <summary>
    /// Die Liste der Listenansichten: eine Zeile je Eintrag, eine Auswahl zur Zeit. Gefüllt,
    /// gefiltert und aktualisiert wird sie von ihrer ListHelperClass.
    /// </summary>
    public class WellenexListView : ListView
    {
        public WellenexListView()
        {
            SelectionMode = SelectionMode.Single;
        }
    }
}
