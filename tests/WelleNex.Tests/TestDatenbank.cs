using System;
using System.IO;
using System.Linq;
using WelleNex.FileUtility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelleNex.Tests
{
    /// <summary>
    /// Eine Installation in einem Temp-Ordner mit einer Kopie der leeren Datenbank; Pfad.Root
    /// zeigt darauf, solange sie lebt.
    /// </summary>
    public sealed class TestDatenbank : IDisposable
    {
        /// <summary>
        /// Entfernt, was ein Test im Programmordner (Pfad.AppRoot) neben den Einträgen vorher
        /// angelegt hat, und dessen Datenbank.
        /// </summary>
        public static void RaeumeProgrammordnerAuf(string[] vorher)
        {
            Pfad.Root = null;
            foreach (var eintrag in Directory.GetFileSystemEntries(Pfad.AppRoot).Except(vorher))
            {
                if (Directory.Exists(eintrag))
                    Directory.Delete(eintrag, true);
                else
                    File.Delete(eintrag);
            }
            File.Delete(Paths.DatabaseDatei.GetPathWithAnotherRoot(Pfad.AppRoot));
        }

        private readonly string _alteWurzel = Pfad.Root;

        public TestDatenbank()
        {
            Wurzel = Path.Combine(Path.GetTempPath(), "wn-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(Wurzel, "database"));
            File.Copy(Path.Combine(Pfad.AppRoot, "database", "main_leer.mdb"), Path.Combine(Wurzel, "database", "main.mdb"));
            Pfad.Root = Wurzel;
        }

        public string Wurzel { get; private set; }

        public void Dispose()
        {
            Pfad.Root = _alteWurzel;
            Directory.Delete(Wurzel, true);
        }
    }
}
