using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace WelleNex.Extensions.Converter
{
    /// <summary>
    /// Diese klasse wird dazu benutzt, den Mahnstatus eines Angebotes in ein Bild des passenden Ampelsymbols zu wandeln.
    /// Diese Klasse wird als direkter ValueConverter benutzt.
    /// Angewant wird diese Klasse bei einer Datagrid in einer MasterDetailView
    /// </summary>
    [ValueConversion(typeof(int), typeof(BitmapImage))]
    public class MahnstatusToTrafficLightConverter : IValueConverter
    {
        /// <summary>
        /// Diese Funktion nimmt ein Wert vom Typ Int an (der Status_Mahnung aus der ViewModel-Klasse von DokumentBestellung) an und Vergleicht die Status Enumeration
        /// um das passende Ampelsymbol zurückzugeben.
        /// </summary>
        /// <param name="value">Der Status der Mahnung als Integer</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>Ein Ampelsymbol, stelle eine Warnung dar an Bedeutung des Status.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int)
            {
                // Dunning status: -1 shows red, 0 to 4 show yellow, 15041988 shows its own mark,
                // and every other value shows the ecp image.
                int statusid = (int)value;

                MemoryStream ms = new MemoryStream();
                Bitmap img;
                switch (statusid)
                {
                    case (-1):
                        img = Properties.Resources.bullet_ball_glass_red;
                        break;
                    case (0):
                        img = Properties.Resources.bullet_ball_glass_yellow;
                        break;
                    case (1):
                        img = Properties.Resources.bullet_ball_glass_yellow;
                        break;
                    case (2):
                        img = Properties.Resources.bullet_ball_glass_yellow;
                        break;
                    case (3):
                        img = Properties.Resources.bullet_ball_glass_yellow;
                        break;
                    case (4):
                        img = Properties.Resources.bullet_ball_glass_yellow;
                        break;
                    case (15041988):
                        img = Properties.Resources.commerz_inkasso_bildmarke_trans;
                        break;
                    default:
                        img = Properties.Resources.ecp;
                        break;
                }
                img.Save(ms, ImageFormat.Png);
                ms.Position = 0;
                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                bi.StreamSource = ms;
                bi.EndInit();
                return bi;
            }
            // A value that is not an int, including null, is returned unchanged rather than as an
            // image.
            return value;
        }

        /// <summary>
        /// Diese Funktion ist  nicht benutzbar.
        /// Versucht ein Bild zurück in den ViewModel_status zu wandeln.
        /// Die Funktion macht keinen Sinn da ein Statuswert wiederherstellbar ist über den Dateinamen des Solche.
        /// Um den neusten Status zu bekommen muss daher die Datenbank ausgelesen werden.
        /// </summary>
        /// <param name="value">Das Ampelsymbol als Quelle für den damals benutzen Status, diese Stelle an Quelle kann daher nicht korrekt sein zum durchgegeben Zeimpunkt</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>NULL und Exception an Quelle</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
