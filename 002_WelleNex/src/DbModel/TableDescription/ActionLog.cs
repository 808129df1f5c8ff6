using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Ein Protokolleintrag: was mit einem Dokument (Quelle) geschah, etwa der Versand per E-Mail
    /// oder die Übernahme in ein anderes Dokument (Ziel). Die Spalten Source_ID_&lt;Dokumentklasse&gt;
    /// und Target_ID_&lt;Dokumentklasse&gt; verweisen auf die Dokumente.
    /// </summary>
    [Serializable]
    public class ActionLog : Tabelleneintrag
    {
        public enum ActionLogTask
        {
            Email,
            Druck,
            Uebernahme
        }

        public int Source_ID_DokumentAngebot { get; set; }
        public int Source_ID_DokumentAuftrag { get; set; }
        public int Source_ID_DokumentBestellung { get; set; }
        public int Source_ID_DokumentGutschrift { get; set; }
        public int Source_ID_DokumentLieferschein { get; set; }
        public int Source_ID_DokumentRechnung { get; set; }

        public int Target_ID_DokumentAngebot { get; set; }
        public int Target_ID_DokumentAuftrag { get; set; }
        public int Target_ID_DokumentBestellung { get; set; }
        public int Target_ID_DokumentGutschrift { get; set; }
        public int Target_ID_DokumentLieferschein { get; set; }
        public int Target_ID_DokumentRechnung { get; set; }

        /// <summary>
        /// Die ActionLogTask als Zahl.
        /// </summary>
        public int Task { get; set; }

        public DateTime? Datum { get; set; }

        public string Benutzer { get; set; }

        /// <summary>
        /// Ein neuer Eintrag für das Quelldokument und, wenn angegeben, das Zieldokument.
        /// </summary>
        public static ActionLog CreateLog(Dokument source, Dokument target, ActionLogTask task)
        {
            var log = new ActionLog { Task = (int)task, Datum = DateTime.Now, Benutzer = Environment.UserName };
            typeof(ActionLog).GetProperty("Source_ID_" + source.GetType().Name).SetValue(log, source.ID);
            if (target != null)
                typeof(ActionLog).GetProperty("Target_ID_" + target.GetType().Name).SetValue(log, target.ID);
            return log;
        }
    }
}
