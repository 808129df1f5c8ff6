using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using WelleNex.Common;
using Xunit;

namespace WelleNex.Tests
{
    public class EmailTests
    {
        [Fact]
        public void SendEmail_liefert_Nachricht_mit_Anhang_an_den_SMTP_Server_des_Kontos()
        {
            using (var installation = new TestDatenbank())
            using (var server = new SmtpEmpfaenger())
            {
                KontoEintragen(server.Port, "geheim");
                var email = new Email();
                var datei = Path.Combine(installation.Wurzel, "export.pdf");
                File.WriteAllText(datei, "Inhalt des Anhangs");

                using (var nachricht = new MailMessage(new MailAddress("firma@example.org", "Firma"), new MailAddress("kunde@example.org")))
                {
                    nachricht.Subject = "Rechnung RE-1";
                    nachricht.Body = "Guten Tag";
                    // The attachment is sent under the name RE-1.pdf while the file on disk is
                    // export.pdf.
                    email.SendEmail(nachricht, new List<Email.Anhang> { new Email.Anhang("RE-1.pdf", datei) }, false);
                }

                // Protokoll blocks until the session ends. Then the recipient, subject, attachment
                // name and the Base64 of the file content must appear, and the source file must
                // still exist after sending.
                var protokoll = server.Protokoll();
                Assert.Contains("RCPT TO:<kunde@example.org>", protokoll);
                Assert.Contains("Subject: Rechnung RE-1", protokoll);
                Assert.Contains("RE-1.pdf", protokoll);
                Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("Inhalt des Anhangs")), protokoll);
                Assert.True(File.Exists(datei));
            }
        }

        [Fact]
        public void Ein_Konto_ohne_Passwort_ist_vor_dem_Senden_unvollstaendig()
        {
            using (new TestDatenbank())
            {
                KontoEintragen(25, "");
                // With an empty password the account is incomplete, and setting a password makes
                // it complete.
                Assert.False(Email.KontoVollstaendig);

                KontoEintragen(25, "geheim");
                Assert.True(Email.KontoVollstaendig);
            }
        }

        /// <summary>
        /// Schreibt das Konto in die account.xml der Test-Installation.
        /// </summary>
        private static void KontoEintragen(int port, string passwort)
        {
            // Loads first so the edit starts from the stored settings, then changes the static
            // EmailSettings object and writes it back.
            Email.LadeEinstellungen();
            var konto = Email.EmailSettings;
            konto.SmtpAddress = "127.0.0.1";
            konto.Port = port;
            konto.User = "firma";
            konto.Password = passwort;
            konto.MailAddress = "firma@example.org";
            konto.Name = "Firma";
            Email.SpeichereEinstellungen();
        }

        /// <summary>
        /// Ein SMTP-Server auf 127.0.0.1, der eine Sitzung annimmt und alles mitschreibt, was der
        /// Client sendet.
        /// </summary>
        private sealed class SmtpEmpfaenger : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free port, which is read back after Start.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly StringBuilder _protokoll = new StringBuilder();
            /// <summary>
            /// Task running the single session, which Protokoll waits on.
            /// </summary>
            private readonly Task _sitzung;

            public SmtpEmpfaenger()
            {
                _listener.Start();
                Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
                _sitzung = Task.Run(() => Sitzung());
            }

            public int Port { get; private set; }

            public string Protokoll()
            {
                // Waits up to 20 seconds for the session to end through QUIT or a closed
                // connection, so the StringBuilder is no longer being written while it is read.
                Assert.True(_sitzung.Wait(TimeSpan.FromSeconds(20)), "Die SMTP-Sitzung endete nicht.");
                return _protokoll.ToString();
            }

            private void Sitzung()
            {
                // Accepts exactly one client and answers line by line. EHLO, HELO and any other
                // command get 250. DATA gets 354, then the message is read up to the lone "." line
                // and answered with 250. QUIT gets 221 and ends the session.
                using (var client = _listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                using (var leser = new StreamReader(stream, Encoding.ASCII))
                using (var schreiber = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    schreiber.WriteLine("220 127.0.0.1 bereit");
                    string zeile;
                    while ((zeile = leser.ReadLine()) != null)
                    {
                        _protokoll.AppendLine(zeile);
                        var befehl = zeile.ToUpperInvariant();
                        if (befehl.StartsWith("EHLO") || befehl.StartsWith("HELO"))
                        {
                            schreiber.WriteLine("250 127.0.0.1");
                        }
                        else if (befehl.StartsWith("DATA"))
                        {
                            schreiber.WriteLine("354 Daten bis <CRLF>.<CRLF>");
                            while ((zeile = leser.ReadLine()) != null && zeile != ".")
                                _protokoll.AppendLine(zeile);
                            schreiber.WriteLine("250 angenommen");
                        }
                        else if (befehl.StartsWith("QUIT"))
                        {
                            schreiber.WriteLine("221 Ende");
                            break;
                        }
                        else
                        {
                            schreiber.WriteLine("250 OK");
                        }
                    }
                }
            }

            public void Dispose()
            {
                // Stopping the listener frees the port. The session task is not awaited here.
                _listener.Stop();
            }
        }
    }
}
