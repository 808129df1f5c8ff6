namespace WelleNex.Extensions.Converter
{
    #region Usings

    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;
    using WelleNex.DbModel;
    using WelleNex.DbModel.TableDescription;
    using WelleNex.Properties;

    #endregion

    /// <summary>
    /// Diese klasse wird dazu benutzt, den Status eines Angebotes in ein Bild des passenden Ampelsymbols zu wandeln.
    /// Diese Klasse wird als direkter ValueConverter benutzt.
    /// Angewant wird diese Klasse bei einer Datagrid in einer MasterDetailView
    /// </summary>
    [ValueConversion(typeof(int), typeof(BitmapImage))]
    class DokumentStatusToTrafficLightConverter : IValueConverter
    {
        /// <summary>
        /// Diese Funktion nimmt das ViewModel an und Vergleicht die Status Enumeration
        /// um das passende Ampelsymbol zurückzugeben.
        /// </summary>
        /// <param name="value">das ViewModel des Angebotes</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>Ein Ampelsymbol, stelle eine Warnung dar an Bedeutung des Status.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays 0, which shows the grey icon, if no ID is set or no record is found.
            var statusid = 0;
            { // Hole den Status aus dem Model für den Wert, es gibt genau einen.
                // The value must be a DatensatzInformation. Any other type throws, and null throws
                // when ID_Carrier is read.
                var datensatzInformation = (DatensatzInformation)value;
                // Only the first positive ID is used, checked in this order: carrier, customer,
                // distributor, then the document types. If a record has more than one ID set, the
                // later ones are ignored.
                if (datensatzInformation.ID_Carrier > 0)
                {
                    // Searches the cached static tables, not the database. A record missing from
                    // the cache counts as status 0.
                    var carrier =
                        StaticTables.Carriers.Collection.FirstOrDefault(x => x.ID == datensatzInformation.ID_Carrier);
                    if (carrier != null) statusid = carrier.Status;
                }
                else if (datensatzInformation.ID_Customer > 0)
                {
                    var customer =
                        StaticTables.Customers.Collection.FirstOrDefault(
                            x => x.ID == datensatzInformation.ID_Customer);
                    if (customer != null) statusid = customer.Status;
                }
                else if (datensatzInformation.ID_Distributor > 0)
                {
                    var distributor =
                        StaticTables.Distributors.Collection.FirstOrDefault(
                            x => x.ID == datensatzInformation.ID_Distributor);
                    if (distributor != null) statusid = distributor.Status;
                }
                else if (datensatzInformation.ID_DokumentAngebot > 0)
                {
                    var angebot =
                        StaticTables.Angebote.Collection.FirstOrDefault(
                            x => x.ID == datensatzInformation.ID_DokumentAngebot);
                    if (angebot != null) statusid = angebot.Status;
                }
                else if (datensatzInformation.ID_DokumentAuftrag > 0)
                {
                    var auftrag =
                        StaticTables.Auftraege.Collection.FirstOrDefault(
                            x => x.ID == datensatzInformation.ID_DokumentAuftrag);
                    if (auftrag != null) statusid = auftrag.Status;
                }
                else if (datensatzInformation.ID_DokumentBestellung > 0)
                {
                    var bestellung =
                        StaticTables.Bestellungen.Collection.FirstOrDefault(
                            x => x.ID == datensatzInformation.ID_DokumentBestellung);
                    if (bestellung != null) statusid = bestellung.Status;
                }
                else if (datensatzInformation.ID_DokumentGutschrift > 0)
                {
                    var gutschrift =
                        StaticTables.Gutschriften.Collection.FirstOrDefault(
                            x => x.ID == datensatzInformation.ID_DokumentGutschrift);
                    if (gutschrift != null) statusid = gutschrift.Status;
                }
                else if (datensatzInformation.ID_DokumentLieferschein > 0)
                {
                    var lieferschein =
                        StaticTables.Lieferscheine.Collection.FirstOrDefault(
                            x => x.ID == datensatzInformation.ID_DokumentLieferschein);
                    if (lieferschein != null) statusid = lieferschein.Status;
                }
                else if (datensatzInformation.ID_DokumentRechnung > 0)
                {
                    var rechnung =
                        StaticTables.Rechnungen.Collection.FirstOrDefault(
                            x => x.ID == datensatzInformation.ID_DokumentRechnung);
                    if (rechnung != null) statusid = rechnung.Status;
                }
                else { statusid = 0; }
            }

            // The resource bitmap is saved as PNG into a stream and loaded as a WPF image. Each
            // call builds a new image.
            var ms = new MemoryStream();
            System.Drawing.Bitmap img;
            // Status 0 and any value not listed both show the grey icon.
            switch (statusid)
            {
                case (0): //Grau
                    img = Resources.bullet_ball_glass_grey;
                    break;
                case (1): // Grün
                    img = Resources.bullet_ball_glass_green;
                    break;
                case (2): // Rot
                    img = Resources.bullet_ball_glass_red;
                    break;
                case (3): // Gelb
                    img = Resources.bullet_ball_glass_yellow;
                    break;
                default:
                    img = Resources.bullet_ball_glass_grey;
                    break;
            }
            // The stream is rewound to position 0 after saving, so BitmapImage reads the PNG.
            img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            ms.Position = 0;
            var bi = new BitmapImage();
            bi.BeginInit();
            bi.StreamSource = ms;
            bi.EndInit();
            return bi;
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
