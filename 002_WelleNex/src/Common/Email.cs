using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Xml.Serialization;
using WelleNex.FileUtility;

namespace WelleNex.Common
{
    /// <summary>
    /// Das E-Mail-Konto des Programms (account.xml) mit seinen Signaturen, und das Senden über
    /// SMTP. Eine Instanz ist das Datenobjekt des Sendefensters (Signaturen und gewählte Signatur).
    /// </summary>
    public class Email : INotifyPropertyChanged
    {
        private static Konto _emailSettings;

        // Alle Instanzen zeigen dieselbe Liste, damit das Neuladen an einer Instanz auch die
        // Auswahlliste des Sendefensters auffrischt.
        private static readonly ObservableCollection<string> _signaturen = new ObservableCollection<string>();

        private string _signatur = string.Empty;

        /// <summary>
        /// Lädt die Einstellungen aus der account.xml neu.
        /// </summary>
        public Email()
        {
            LadeEinstellungen();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Das Konto: SMTP-Zugang, Absender und Signaturen.
        /// </summary>
        public static Konto EmailSettings
        {
            get
            {
                if (_emailSettings == null)
                    LadeEinstellungen();
                return _emailSettings;
            }
        }

        /// <summary>
        /// Alle Angaben, ohne die kein SMTP-Versand geht, sind gesetzt.
        /// </summary>
        public static bool KontoVollstaendig
        {
            get
            {
                return !((EmailSettings.MailAddress == "")
                         || (EmailSettings.Password == "")
                         || (EmailSettings.Port == 0)
                         || (EmailSettings.SmtpAddress == "")
                         || (EmailSettings.User == ""));
            }
        }

        public ObservableCollection<string> Signaturen
        {
            get { return _signaturen; }
        }

        /// <summary>
        /// Die gewählte Signatur; ohne Auswahl leer.
        /// </summary>
        public string Signatur
        {
            get { return _signatur; }
            set
            {
                _signatur = value ?? string.Empty;
                OnPropertyChanged("Signatur");
            }
        }

        /// <summary>
        /// Liest die account.xml; fehlt sie, ist das Konto leer.
        /// </summary>
        public static void LadeEinstellungen()
        {
            var datei = Paths.EmailAccountDatei.AbsoluterPfad;
            if (!File.Exists(datei))
            {
                _emailSettings = new Konto();
                return;
            }
            using (var stream = File.OpenRead(datei))
                _emailSettings = (Konto)new XmlSerializer(typeof(Konto)).Deserialize(stream);
        }

        /// <summary>
        /// Schreibt das Konto in die account.xml.
        /// </summary>
        public static void SpeichereEinstellungen()
        {
            var datei = Paths.EmailAccountDatei.AbsoluterPfad;
            Directory.CreateDirectory(Path.GetDirectoryName(datei));
            using (var stream = File.Create(datei))
                new XmlSerializer(typeof(Konto)).Serialize(stream, EmailSettings);
        }

        /// <summary>
        /// Füllt die Signaturliste aus dem Konto; gewählt ist danach die erste.
        /// </summary>
        public void HoleAlleSignaturen()
        {
            _signaturen.Clear();
            foreach (var signatur in EmailSettings.Signaturen)
                _signaturen.Add(signatur);
            Signatur = _signaturen.Count > 0 ? _signaturen[0] : string.Empty;
        }

        /// <summary>
        /// Sendet die Nachricht mit den Anhängen über den SMTP-Server des Kontos. Mit
        /// anhaengeLoeschen werden die Anhangdateien nach dem Senden gelöscht.
        /// </summary>
        public void SendEmail(MailMessage mailMessage, List<Anhang> anhaenge, bool anhaengeLoeschen)
        {
            foreach (var anhang in anhaenge)
                mailMessage.Attachments.Add(new Attachment(anhang.AnhangPfad) { Name = anhang.AnhangName });

            using (var client = new SmtpClient(EmailSettings.SmtpAddress, EmailSettings.Port))
            {
                client.Credentials = new NetworkCredential(EmailSettings.User, EmailSettings.Password);
                client.Send(mailMessage);
            }

            if (anhaengeLoeschen)
            {
                // Die Anhänge halten ihre Dateien offen, bis sie freigegeben sind.
                foreach (var attachment in mailMessage.Attachments)
                    attachment.Dispose();
                foreach (var anhang in anhaenge)
                    File.Delete(anhang.AnhangPfad);
            }
        }

        private void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Eine Datei, die an die Nachricht angehängt wird, unter dem Namen, den der Empfänger sieht.
        /// </summary>
        public class Anhang
        {
            public Anhang(string anhangName, string anhangPfad)
            {
                AnhangName = anhangName;
                AnhangPfad = anhangPfad;
            }

            public string AnhangName { get; private set; }

            public string AnhangPfad { get; private set; }
        }

        /// <summary>
        /// Das E-Mail-Konto, wie es in der account.xml steht.
        /// </summary>
        public class Konto
        {
            public Konto()
            {
                SmtpAddress = "";
                User = "";
                Password = "";
                MailAddress = "";
                Name = "";
                Signaturen = new List<string>();
            }

            public string SmtpAddress { get; set; }

            public int Port { get; set; }

            public string User { get; set; }

            public string Password { get; set; }

            /// <summary>
            /// Die Absenderadresse.
            /// </summary>
            public string MailAddress { get; set; }

            /// <summary>
            /// Der Absendername.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Jede Nachricht geht als Blindkopie auch an die eigene Adresse.
            /// </summary>
            public bool CopyForMe { get; set; }

            /// <summary>
            /// Dokumente werden mit dem eigenen Sendefenster verschickt statt mit dem
            /// E-Mail-Programm des Systems.
            /// </summary>
            public bool UseKbEmail { get; set; }

            public List<string> Signaturen { get; set; }
        }
    }
}
