// Stand-in for the Simple-MAPI mail popup (EmailApi.MAPI), which hands a message to the default
// mail client of Windows. That cannot be had here: SendMailPopup writes the message (recipients,
// subject, body and the attached files) as an unsent .eml file into the temp folder
// (%TEMP%\EmailApi), which any mail client opens as a draft. Only the members the program calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace EmailApi
{
    public class MAPI
    {
        private readonly List<string> _empfaenger = new List<string>();
        private readonly List<string> _anhaenge = new List<string>();

        /// <summary>Der Ordner, in den SendMailPopup die Nachrichten schreibt.</summary>
        public static string Ordner
        {
            get { return Path.Combine(Path.GetTempPath(), "EmailApi"); }
        }

        public bool AddRecipientTo(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                return false;
            }
            _empfaenger.Add(email.Trim());
            return true;
        }

        public bool AddAttachment(string strAttachmentFileName)
        {
            if (!File.Exists(strAttachmentFileName))
            {
                return false;
            }
            _anhaenge.Add(strAttachmentFileName);
            return true;
        }

        /// <summary>
        /// Schreibt die Nachricht als ungesendeten Entwurf (.eml, X-Unsent) in den Ordner; die
        /// Anhänge werden beim Aufruf gelesen, danach darf der Aufrufer sie löschen. Gibt den Pfad
        /// der .eml-Datei zurück. Ein nicht lesbarer Anhang wirft, wie ein Mailprogramm, das nicht
        /// startet.
        /// </summary>
        public string SendMailPopup(string strSubject, string strBody)
        {
            Directory.CreateDirectory(Ordner);
            string grenze = "----=_Teil_" + Guid.NewGuid().ToString("N");
            var text = new StringBuilder();
            text.Append("X-Unsent: 1\r\n");
            if (_empfaenger.Count > 0)
            {
                text.Append("To: " + string.Join(", ", _empfaenger) + "\r\n");
            }
            text.Append("Subject: " + Kodiere(strSubject ?? "") + "\r\n");
            text.Append("Date: " + DateTime.Now.ToString("r") + "\r\n");
            text.Append("MIME-Version: 1.0\r\n");
            text.Append("Content-Type: multipart/mixed; boundary=\"" + grenze + "\"\r\n\r\n");
            text.Append("--" + grenze + "\r\n");
            text.Append("Content-Type: text/plain; charset=utf-8\r\n");
            text.Append("Content-Transfer-Encoding: base64\r\n\r\n");
            text.Append(Base64(Encoding.UTF8.GetBytes(strBody ?? "")));
            foreach (string anhang in _anhaenge)
            {
                string name = Path.GetFileName(anhang);
                text.Append("--" + grenze + "\r\n");
                text.Append("Content-Type: application/octet-stream; name=\"" + Kodiere(name) + "\"\r\n");
                text.Append("Content-Transfer-Encoding: base64\r\n");
                text.Append("Content-Disposition: attachment; filename=\"" + Kodiere(name) + "\"\r\n\r\n");
                text.Append(Base64(File.ReadAllBytes(anhang)));
            }
            text.Append("--" + grenze + "--\r\n");

            string datei = Path.Combine(Ordner, DateTime.Now.ToString("yyyyMMdd-HHmmss") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".eml");
            File.WriteAllText(datei, text.ToString(), Encoding.ASCII);
            return datei;
        }

        /// <summary>Kopfzeilen sind ASCII: anderes wird als UTF-8-Wort kodiert (RFC 2047).</summary>
        private static string Kodiere(string wert)
        {
            foreach (char c in wert)
            {
                if (c > 126 || c < 32)
                {
                    return "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(wert)) + "?=";
                }
            }
            return wert;
        }

        private static string Base64(byte[] daten)
        {
            return Convert.ToBase64String(daten, Base64FormattingOptions.InsertLineBreaks) + "\r\n";
        }
    }
}
