/*
 * Tests IniReader on real temporary files. It reads sections and keys regardless of case, returns
 * null for what is missing, starts empty when the file does not exist and creates the file on the
 * first write.
 */
using System.IO;
using WelleNex.Einstellungen;
using Xunit;

namespace WelleNex.Tests
{
    public class EinstellungenTests
    {
        [Fact]
        public void IniReader_liest_Abschnitte_und_Schluessel_ohne_Ruecksicht_auf_Schreibweise()
        {
            var datei = Path.GetTempFileName();
            // The content has a ";" comment line, spaces around "=" for InUse, backslashes in a
            // value and an upper-case section. The values are expected back trimmed but otherwise
            // unchanged.
            File.WriteAllText(datei, "; Kommentar\n[Network]\nInUse = 1\nPath=\\\\server\\daten\n\n[GENERAL]\nCOUNTER=2\n");

            var ini = new IniReader(datei);

            Assert.Equal("1", ini.GetSetting("NETWORK", "inuse"));
            Assert.Equal("\\\\server\\daten", ini.GetSetting("network", "PATH"));
            Assert.Equal("2", ini.GetSetting("General", "Counter"));
            Assert.Null(ini.GetSetting("Network", "Fehlt"));
            Assert.Null(ini.GetSetting("Fehlt", "InUse"));
            File.Delete(datei);
        }

        [Fact]
        public void IniReader_ohne_Datei_ist_leer_und_legt_sie_beim_Schreiben_an()
        {
            // The path lies in a directory that does not exist yet, so the first AddSetting has to
            // create both directory and file. The second write uses a lower-case section name, and
            // its value is still found under Network.
            var datei = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "settings.ini");

            Assert.Null(new IniReader(datei).GetSetting("Network", "InUse"));

            new IniReader(datei).AddSetting("Network", "InUse", "0");
            new IniReader(datei).AddSetting("network", "Path", "x");

            var ini = new IniReader(datei);
            Assert.Equal("0", ini.GetSetting("Network", "InUse"));
            Assert.Equal("x", ini.GetSetting("Network", "Path"));
            Directory.Delete(Path.GetDirectoryName(datei), true);
        }
    }
}
