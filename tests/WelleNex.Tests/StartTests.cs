/*
 * Tests the Mandant selection, which reads mandanten.ini from a program folder and points
 * Pfad.Root at the chosen Mandant, and WebDownloader against a local HTTP server. Tests that
 * change Pfad.Root restore it in finally. The nested Server answers on a free loopback port until
 * it is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using WelleNex.Common;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;
using Xunit;

namespace WelleNex.Tests
{
    public class StartTests
    {
        [Fact]
        public void Mandantenwahl_liest_die_Mandanten_der_INI_und_setzt_die_Wurzel()
        {
            var programmordner = Path.Combine(Path.GetTempPath(), "wn-" + Path.GetRandomFileName());
            Directory.CreateDirectory(programmordner);
            // Counter=2 with sections Mandant0 and Mandant2 but no Mandant1, so Lager must still
            // be found past the gap.
            File.WriteAllText(Path.Combine(programmordner, "mandanten.ini"),
                "[General]\nCounter=2\n[Mandant0]\nName=Filiale\nNummer=1\n[Mandant2]\nName=Lager\nNummer=5\n");
            var alt = Pfad.Root;
            try
            {
                var mandanten = MandantenAuswahl.LeseMandanten(programmordner);

                // The main installation always comes first as "Hauptmandant", followed by the INI
                // entries.
                Assert.Equal(new[] { "Hauptmandant", "Filiale", "Lager" }, mandanten.Select(m => m.Name));

                MandantenAuswahl.Waehle(programmordner, mandanten[2]);
                // The folder follows Nummer=5, not the position in the list or the section number.
                Assert.Equal(Path.Combine(programmordner, "Mandanten", "5"), Pfad.Root);
                Assert.Equal(Path.Combine(programmordner, "Mandanten", "5", "database", "main.mdb"), Paths.DatabaseDatei.AbsoluterPfad);

                MandantenAuswahl.Waehle(programmordner, mandanten[0]);
                Assert.Equal(programmordner, Pfad.Root);
            }
            finally
            {
                Pfad.Root = alt;
                Directory.Delete(programmordner, true);
            }
        }

        [Fact]
        public void Ohne_Mandanten_INI_gibt_es_nur_die_Hauptinstallation()
        {
            // The folder is never created; without mandanten.ini only the main installation is
            // returned.
            var programmordner = Path.Combine(Path.GetTempPath(), "wn-" + Path.GetRandomFileName());

            Assert.Single(MandantenAuswahl.LeseMandanten(programmordner));
        }

        [Fact]
        public void WebDownloader_laedt_die_Datei_mit_Fortschritt()
        {
            // 300000 bytes cycling through 0..255, large enough for several progress reports and
            // checkable byte by byte.
            var inhalt = Enumerable.Range(0, 300000).Select(i => (byte)i).ToArray();
            var ziel = Path.Combine(Path.GetTempPath(), "wn-" + Path.GetRandomFileName() + ".zip");
            using (var server = new Server(inhalt))
            {
                var fortschritt = new List<int>();

                WebDownloader.Download(server.Adresse + "LL20Good.zip", ziel, fortschritt.Add);

                Assert.Equal(inhalt, File.ReadAllBytes(ziel));
                // Progress must be reported more than once, never decrease and end at 100.
                Assert.True(fortschritt.Count > 1);
                Assert.Equal(fortschritt.OrderBy(p => p), fortschritt);
                Assert.Equal(100, fortschritt.Last());
                File.Delete(ziel);

                // The server answers 404 for this path; the download must throw WebException and
                // leave no target file behind.
                Assert.Throws<WebException>(() => WebDownloader.Download(server.Adresse + "fehlt.zip", ziel, fortschritt.Add));
                Assert.False(File.Exists(ziel));
            }
        }

        /// <summary>
        /// Ein HTTP-Server auf 127.0.0.1, der unter /LL20Good.zip den Inhalt liefert und sonst 404.
        /// </summary>
        private sealed class Server : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();

            private readonly Thread _thread;

            public Server(byte[] inhalt)
            {
                // Port 0 lets the system pick a free loopback port, which is read and released so
                // HttpListener can listen on it.
                var tcp = new TcpListener(IPAddress.Loopback, 0);
                tcp.Start();
                var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
                tcp.Stop();

                Adresse = "http://127.0.0.1:" + port + "/";
                _listener.Prefixes.Add(Adresse);
                _listener.Start();
                // Serves requests one at a time until GetContext throws after the listener is
                // closed. IsBackground keeps the thread from holding the process open.
                _thread = new Thread(() =>
                    {
                        try
                        {
                            while (true)
                            {
                                var kontext = _listener.GetContext();
                                if (kontext.Request.Url.AbsolutePath == "/LL20Good.zip")
                                {
                                    // The content length is set before writing, so the client
                                    // receives the total size of the body.
                                    kontext.Response.ContentLength64 = inhalt.Length;
                                    kontext.Response.OutputStream.Write(inhalt, 0, inhalt.Length);
                                }
                                else
                                    kontext.Response.StatusCode = 404;
                                // Closing the response sends it and ends the request.
                                kontext.Response.Close();
                            }
                        }
                        catch (Exception)
                        {
                            // Der Listener wurde beendet.
                        }
                    }) { IsBackground = true };
                _thread.Start();
            }

            public string Adresse { get; private set; }

            public void Dispose()
            {
                // Closing the listener makes the waiting GetContext throw, which ends the serving
                // loop.
                _listener.Close();
            }
        }
    }
}
