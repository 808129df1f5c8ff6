using Microsoft.Win32;

namespace WelleNex.Common
{
    /// <summary>
    /// Die Dateiauswahl zum Öffnen und Speichern; beide geben den gewählten Pfad zurück, oder null,
    /// wenn der Benutzer abbricht.
    /// </summary>
    public static class WellenexFileDialog
    {
        /// <summary>
        /// Wählt eine vorhandene Datei, etwa filter "Alle Dateien (*.*)|*.*".
        /// </summary>
        public static string OpenFileDialog(string filter)
        {
            var dialog = new OpenFileDialog { Filter = filter, CheckFileExists = true };
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }

        /// <summary>
        /// Wählt den Pfad, unter dem gespeichert wird: vorgeschlagen ist dateiname im Ordner
        /// ordner (leer: der zuletzt benutzte), endung wird angehängt, wenn der Name keine hat.
        /// </summary>
        public static string SaveFileDialog(string filter, string endung, string dateiname, string ordner)
        {
            var dialog = new SaveFileDialog
            {
                Filter = filter,
                DefaultExt = endung,
                AddExtension = true,
                FileName = dateiname,
                OverwritePrompt = true
            };
            if (!string.IsNullOrEmpty(ordner))
                dialog.InitialDirectory = ordner;
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }
    }
}
