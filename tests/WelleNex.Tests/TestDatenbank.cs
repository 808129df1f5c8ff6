using System;
using System.IO;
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
