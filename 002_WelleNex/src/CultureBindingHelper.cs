using System.Globalization;
using System.Threading;

namespace WelleNex
{
    /// <summary>
    /// Die Kultur, in der das Programm Zahlen und Beträge anzeigt und liest.
    /// </summary>
    public static class CultureBindingHelper
    {
        public static CultureInfo CurrentCulture
        {
            get { return Thread.CurrentThread.CurrentCulture; }
        }
    }
}
