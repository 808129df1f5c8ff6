using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelleNex.Common
{
    public static class FileDeleter
    {
        /// <summary>
        /// Löscht im Ordner und seinen Unterordnern alle Dateien mit einer der Endungen (".jpg" …).
        /// </summary>
        public static void DeleteListOfExtensions(string ordner, List<string> endungen)
        {
            foreach (var datei in Directory.GetFiles(ordner, "*", SearchOption.AllDirectories)
                .Where(d => endungen.Any(e => string.Equals(Path.GetExtension(d), e, System.StringComparison.OrdinalIgnoreCase))))
                File.Delete(datei);
        }
    }
}
