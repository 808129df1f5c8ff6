namespace WelleNex._Resources.Languages
{
    public partial class Strings {
        
        public static string MOECHTEN_SIE_DIESE_RECHNUNG_WIRKLICH_NICHT_MEHR_MAHNEN {
            get {
                return ResourceManager.GetString("MOECHTEN_SIE_DIESE_RECHNUNG_WIRKLICH_NICHT_MEHR_MAHNEN", resourceCulture);
            }
        }
        
        public static string MOECHTEN_SIE_IHRE_DATEN_SPEICHERN {
            get {
                return ResourceManager.GetString("MOECHTEN_SIE_IHRE_DATEN_SPEICHERN", resourceCulture);
            }
        }
        
        public static string MOECHTEN_SIE_TROTZDEM_FORTFAHREN_FRAGE {
            get {
                return ResourceManager.GetString("MOECHTEN_SIE_TROTZDEM_FORTFAHREN_FRAGE", resourceCulture);
            }
        }
        
        public static string MOECHTEN_SIE_WIRKLICH_X_EINTRAENGE_AUS_DER_DB_LOESCHEN {
            get {
                return ResourceManager.GetString("MOECHTEN_SIE_WIRKLICH_X_EINTRAENGE_AUS_DER_DB_LOESCHEN", resourceCulture);
            }
        }
        
        public static string MONAT {
            get {
                return ResourceManager.GetString("MONAT", resourceCulture);
            }
        }
        
        public static string MONAT_AUSWAEHLEN {
            get {
                return ResourceManager.GetString("MONAT_AUSWAEHLEN", resourceCulture);
            }
        }
        
        public static string MONATE {
            get {
                return ResourceManager.GetString("MONATE", resourceCulture);
            }
        }
        
        public static string MONATLICH {
            get {
                return ResourceManager.GetString("MONATLICH", resourceCulture);
            }
        }
        
        public static string MONATSANSICHT {
            get {
                return ResourceManager.GetString("MONATSANSICHT", resourceCulture);
            }
        }
        
        public static string MONATSUEBERSICHT {
            get {
                return ResourceManager.GetString("MONATSUEBERSICHT", resourceCulture);
            }
        }
        
        public static string MONTAG {
            get {
                return ResourceManager.GetString("MONTAG", resourceCulture);
            }
        }
        
        public static string MUSS_AUSGEWAEHLT_WERDEN {
            get {
                return ResourceManager.GetString("MUSS_AUSGEWAEHLT_WERDEN", resourceCulture);
            }
        }
        
        public static string MWST_PROZENT_TEXT {
            get {
                return ResourceManager.GetString("MWST_PROZENT_TEXT", resourceCulture);
            }
        }
        
        public static string MWST_SAETZE_KOMMASTELLEN_USW {
            get {
                return ResourceManager.GetString("MWST_SAETZE_KOMMASTELLEN_USW", resourceCulture);
            }
        }
        
        public static string MWST_SATZ_STANDARD {
            get {
                return ResourceManager.GetString("MWST_SATZ_STANDARD", resourceCulture);
            }
        }
        
        public static string MWST_SATZ1 {
            get {
                return ResourceManager.GetString("MWST_SATZ1", resourceCulture);
            }
        }
        
        public static string MWST_SATZ2 {
            get {
                return ResourceManager.GetString("MWST_SATZ2", resourceCulture);
            }
        }
        
        public static string MWST_SATZ3 {
            get {
                return ResourceManager.GetString("MWST_SATZ3", resourceCulture);
            }
        }
        
        public static string MWST_SUMME_TEXT {
            get {
                return ResourceManager.GetString("MWST_SUMME_TEXT", resourceCulture);
            }
        }
        
        public static string MWSTSATZ {
            get {
                return ResourceManager.GetString("MWSTSATZ", resourceCulture);
            }
        }
        
        public static string NACH_DATUM_FILTERN {
            get {
                return ResourceManager.GetString("NACH_DATUM_FILTERN", resourceCulture);
            }
        }
        
        public static string NACH_KINGBILL {
            get {
                return ResourceManager.GetString("NACH_KINGBILL", resourceCulture);
            }
        }
        
        public static string NACH_VERRECHNUNGSDATUM_FILTERN {
            get {
                return ResourceManager.GetString("NACH_VERRECHNUNGSDATUM_FILTERN", resourceCulture);
            }
        }
        
        public static string NACHBESTELLUNG {
            get {
                return ResourceManager.GetString("NACHBESTELLUNG", resourceCulture);
            }
        }
        
        public static string NACHHER {
            get {
                return ResourceManager.GetString("NACHHER", resourceCulture);
            }
        }
        
        public static string NACHKOMMASTELLEN {
            get {
                return ResourceManager.GetString("NACHKOMMASTELLEN", resourceCulture);
            }
        }
        
        public static string NACHNAME {
            get {
                return ResourceManager.GetString("NACHNAME", resourceCulture);
            }
        }
        
        public static string NACHRICHT {
            get {
                return ResourceManager.GetString("NACHRICHT", resourceCulture);
            }
        }
        
        public static string NAECHSTE_BUCHUNG {
            get {
                return ResourceManager.GetString("NAECHSTE_BUCHUNG", resourceCulture);
            }
        }
        
        public static string NAECHSTE_MAHNUNG_AM {
            get {
                return ResourceManager.GetString("NAECHSTE_MAHNUNG_AM", resourceCulture);
            }
        }
        
        public static string NAECHSTE_NUMMER_FUER_ANGEBOT {
            get {
                return ResourceManager.GetString("NAECHSTE_NUMMER_FUER_ANGEBOT", resourceCulture);
            }
        }
        
        public static string NAECHSTE_NUMMER_FUER_AUFTRAG {
            get {
                return ResourceManager.GetString("NAECHSTE_NUMMER_FUER_AUFTRAG", resourceCulture);
            }
        }
        
        public static string NAECHSTE_NUMMER_FUER_BESTELLUNG {
            get {
                return ResourceManager.GetString("NAECHSTE_NUMMER_FUER_BESTELLUNG", resourceCulture);
            }
        }
        
        public static string NAECHSTE_NUMMER_FUER_GUTSCHRIFT {
            get {
                return ResourceManager.GetString("NAECHSTE_NUMMER_FUER_GUTSCHRIFT", resourceCulture);
            }
        }
        
        public static string NAECHSTE_NUMMER_FUER_LIEFERSCHEIN {
            get {
                return ResourceManager.GetString("NAECHSTE_NUMMER_FUER_LIEFERSCHEIN", resourceCulture);
            }
        }
        
        public static string NAECHSTE_NUMMER_FUER_RECHNUNG {
            get {
                return ResourceManager.GetString("NAECHSTE_NUMMER_FUER_RECHNUNG", resourceCulture);
            }
        }
        
        public static string NAME {
            get {
                return ResourceManager.GetString("NAME", resourceCulture);
            }
        }
        
        public static string NAME_BEREITS_VORHANDEN_FRAGE {
            get {
                return ResourceManager.GetString("NAME_BEREITS_VORHANDEN_FRAGE", resourceCulture);
            }
        }
        
        public static string NAME_DER_AUFGABE {
            get {
                return ResourceManager.GetString("NAME_DER_AUFGABE", resourceCulture);
            }
        }
        
        public static string NAME_DES_BEREICHES {
            get {
                return ResourceManager.GetString("NAME_DES_BEREICHES", resourceCulture);
            }
        }
        
        public static string NAME_DES_TEXTBAUSTEINES {
            get {
                return ResourceManager.GetString("NAME_DES_TEXTBAUSTEINES", resourceCulture);
            }
        }
        
        public static string NAME_DES_TEXTBAUSTEINS_EXISTIERT_BEREITS {
            get {
                return ResourceManager.GetString("NAME_DES_TEXTBAUSTEINS_EXISTIERT_BEREITS", resourceCulture);
            }
        }
        
        public static string NAME_EXISTIERT_BEREITS {
            get {
                return ResourceManager.GetString("NAME_EXISTIERT_BEREITS", resourceCulture);
            }
        }
        
        public static string NAME_FUER_EXTRATEXT_FELD {
            get {
                return ResourceManager.GetString("NAME_FUER_EXTRATEXT_FELD", resourceCulture);
            }
        }
        
        public static string NAMEN_AENDERN {
            get {
                return ResourceManager.GetString("NAMEN_AENDERN", resourceCulture);
            }
        }
        
        public static string NEIN {
            get {
                return ResourceManager.GetString("NEIN", resourceCulture);
            }
        }
        
        public static string NETTO {
            get {
                return ResourceManager.GetString("NETTO", resourceCulture);
            }
        }
        
        public static string NETTO_TEXT {
            get {
                return ResourceManager.GetString("NETTO_TEXT", resourceCulture);
            }
        }
        
        public static string NETTOSUMME {
            get {
                return ResourceManager.GetString("NETTOSUMME", resourceCulture);
            }
        }
        
        public static string NETZWERK {
            get {
                return ResourceManager.GetString("NETZWERK", resourceCulture);
            }
        }
        
        public static string NETZWERK_BR_EINRICHTEN {
            get {
                return ResourceManager.GetString("NETZWERK_BR_EINRICHTEN", resourceCulture);
            }
        }
        
        public static string NETZWERK_EINRICHTEN {
            get {
                return ResourceManager.GetString("NETZWERK_EINRICHTEN", resourceCulture);
            }
        }
        
        public static string NETZWERK_HAT_SICH_GEAENDERT {
            get {
                return ResourceManager.GetString("NETZWERK_HAT_SICH_GEAENDERT", resourceCulture);
            }
        }
        
        public static string NETZWERK_MODUS {
            get {
                return ResourceManager.GetString("NETZWERK_MODUS", resourceCulture);
            }
        }
        
        public static string NETZWERK_MODUS_AKTIV {
            get {
                return ResourceManager.GetString("NETZWERK_MODUS_AKTIV", resourceCulture);
            }
        }
        
        public static string NETZWERK_NUR_KBX {
            get {
                return ResourceManager.GetString("NETZWERK_NUR_KBX", resourceCulture);
            }
        }
        
        public static string NETZWERK_ORDNER_SUCHEN {
            get {
                return ResourceManager.GetString("NETZWERK_ORDNER_SUCHEN", resourceCulture);
            }
        }
        
        public static string NETZWERK_SERVER_EINRICHTEN_ERFOLG {
            get {
                return ResourceManager.GetString("NETZWERK_SERVER_EINRICHTEN_ERFOLG", resourceCulture);
            }
        }
        
        public static string NETZWERK_VERWENDEN {
            get {
                return ResourceManager.GetString("NETZWERK_VERWENDEN", resourceCulture);
            }
        }
        
        public static string NETZWERKPFAD_IST_NICHT_VORHANDEN {
            get {
                return ResourceManager.GetString("NETZWERKPFAD_IST_NICHT_VORHANDEN", resourceCulture);
            }
        }
        
        public static string NETZWERKPFAD_NICHT_VORHANDEN_DATENBANK {
            get {
                return ResourceManager.GetString("NETZWERKPFAD_NICHT_VORHANDEN_DATENBANK", resourceCulture);
            }
        }
        
        public static string NEU {
            get {
                return ResourceManager.GetString("NEU", resourceCulture);
            }
        }
        
        public static string NEU_ERSTELLEN {
            get {
                return ResourceManager.GetString("NEU_ERSTELLEN", resourceCulture);
            }
        }
        
        public static string NEUE {
            get {
                return ResourceManager.GetString("NEUE", resourceCulture);
            }
        }
        
        public static string NEUE_AUFTRAGSBESTAETIGUNG {
            get {
                return ResourceManager.GetString("NEUE_AUFTRAGSBESTAETIGUNG", resourceCulture);
            }
        }
        
        public static string NEUE_BESTELLUNG {
            get {
                return ResourceManager.GetString("NEUE_BESTELLUNG", resourceCulture);
            }
        }
        
        public static string NEUE_BEZIEHUNG {
            get {
                return ResourceManager.GetString("NEUE_BEZIEHUNG", resourceCulture);
            }
        }
        
        public static string NEUE_BR_BESTELLUNG {
            get {
                return ResourceManager.GetString("NEUE_BR_BESTELLUNG", resourceCulture);
            }
        }
        
        public static string NEUE_BR_BUCHUNG {
            get {
                return ResourceManager.GetString("NEUE_BR_BUCHUNG", resourceCulture);
            }
        }
        
        public static string NEUE_BR_LAGERBEWEGUNG {
            get {
                return ResourceManager.GetString("NEUE_BR_LAGERBEWEGUNG", resourceCulture);
            }
        }
        
        public static string NEUE_BR_VORLAGE {
            get {
                return ResourceManager.GetString("NEUE_BR_VORLAGE", resourceCulture);
            }
        }
        
        public static string NEUE_BR_ZAHLUNG {
            get {
                return ResourceManager.GetString("NEUE_BR_ZAHLUNG", resourceCulture);
            }
        }
        
        public static string NEUE_BUCHUNG {
            get {
                return ResourceManager.GetString("NEUE_BUCHUNG", resourceCulture);
            }
        }
        
        public static string NEUE_GUTSCHRIFT {
            get {
                return ResourceManager.GetString("NEUE_GUTSCHRIFT", resourceCulture);
            }
        }
        
        public static string NEUE_RECHNUNG {
            get {
                return ResourceManager.GetString("NEUE_RECHNUNG", resourceCulture);
            }
        }
        
        public static string NEUE_SAMMELRECHNUNG {
            get {
                return ResourceManager.GetString("NEUE_SAMMELRECHNUNG", resourceCulture);
            }
        }
        
        public static string NEUE_SCHLUSSRECHNUNG {
            get {
                return ResourceManager.GetString("NEUE_SCHLUSSRECHNUNG", resourceCulture);
            }
        }
        
        public static string NEUEN_EINGANG_BR_BUCHEN {
            get {
                return ResourceManager.GetString("NEUEN_EINGANG_BR_BUCHEN", resourceCulture);
            }
        }
        
        public static string NEUEN_EINTRAG_SPEICHERN {
            get {
                return ResourceManager.GetString("NEUEN_EINTRAG_SPEICHERN", resourceCulture);
            }
        }
        
        public static string NEUEN_EMPFAENGER_ANLEGEN {
            get {
                return ResourceManager.GetString("NEUEN_EMPFAENGER_ANLEGEN", resourceCulture);
            }
        }
        
        public static string NEUEN_FEIERTAG_BR_HINZUFUEGEN {
            get {
                return ResourceManager.GetString("NEUEN_FEIERTAG_BR_HINZUFUEGEN", resourceCulture);
            }
        }
        
        public static string NEUER {
            get {
                return ResourceManager.GetString("NEUER", resourceCulture);
            }
        }
        
        public static string NEUER_ARTIKEL {
            get {
                return ResourceManager.GetString("NEUER_ARTIKEL", resourceCulture);
            }
        }
        
        public static string NEUER_AUFTRAG {
            get {
                return ResourceManager.GetString("NEUER_AUFTRAG", resourceCulture);
            }
        }
        
        public static string NEUER_BR_ANSPRECHPARTNER {
            get {
                return ResourceManager.GetString("NEUER_BR_ANSPRECHPARTNER", resourceCulture);
            }
        }
        
        public static string NEUER_EINTRAG {
            get {
                return ResourceManager.GetString("NEUER_EINTRAG", resourceCulture);
            }
        }
        
        public static string NEUER_KUNDE {
            get {
                return ResourceManager.GetString("NEUER_KUNDE", resourceCulture);
            }
        }
        
        public static string NEUER_LIEFERSCHEIN {
            get {
                return ResourceManager.GetString("NEUER_LIEFERSCHEIN", resourceCulture);
            }
        }
        
        public static string NEUES_ANGEBOT {
            get {
                return ResourceManager.GetString("NEUES_ANGEBOT", resourceCulture);
            }
        }
        
        public static string NEUES_DATUM {
            get {
                return ResourceManager.GetString("NEUES_DATUM", resourceCulture);
            }
        }
        
        public static string NEUES_KENNWORT {
            get {
                return ResourceManager.GetString("NEUES_KENNWORT", resourceCulture);
            }
        }
        
        public static string NEUSTART_ERFORDERLICH {
            get {
                return ResourceManager.GetString("NEUSTART_ERFORDERLICH", resourceCulture);
            }
        }
        
        public static string NICHT_BEKANNTER_MAHNSTATUS {
            get {
                return ResourceManager.GetString("NICHT_BEKANNTER_MAHNSTATUS", resourceCulture);
            }
        }
        
        public static string NICHT_FILTERN {
            get {
                return ResourceManager.GetString("NICHT_FILTERN", resourceCulture);
            }
        }
        
        public static string NICHT_GEFUNDEN {
            get {
                return ResourceManager.GetString("NICHT_GEFUNDEN", resourceCulture);
            }
        }
        
        public static string NICHT_GEFUNDEN_RUF {
            get {
                return ResourceManager.GetString("NICHT_GEFUNDEN_RUF", resourceCulture);
            }
        }
        
        public static string NICHT_MAHNEN {
            get {
                return ResourceManager.GetString("NICHT_MAHNEN", resourceCulture);
            }
        }
        
        public static string NICHT_MEHR_BR_MAHNEN {
            get {
                return ResourceManager.GetString("NICHT_MEHR_BR_MAHNEN", resourceCulture);
            }
        }
        
        public static string NICHT_MEHR_MAHNEN {
            get {
                return ResourceManager.GetString("NICHT_MEHR_MAHNEN", resourceCulture);
            }
        }
        
        public static string NICHT_MEHR_VERFUEGBAR {
            get {
                return ResourceManager.GetString("NICHT_MEHR_VERFUEGBAR", resourceCulture);
            }
        }
        
        public static string NICHT_MEHR_WIEDERHOLEN {
            get {
                return ResourceManager.GetString("NICHT_MEHR_WIEDERHOLEN", resourceCulture);
            }
        }
        
        public static string NICHT_RABATTFAEHIG {
            get {
                return ResourceManager.GetString("NICHT_RABATTFAEHIG", resourceCulture);
            }
        }
        
        public static string NICHT_VERFUEGBAR {
            get {
                return ResourceManager.GetString("NICHT_VERFUEGBAR", resourceCulture);
            }
        }
        
        public static string NICHT_VERFUEGBAR_SEIT {
            get {
                return ResourceManager.GetString("NICHT_VERFUEGBAR_SEIT", resourceCulture);
            }
        }
        
        public static string NICHT_WIEDERHOLEN {
            get {
                return ResourceManager.GetString("NICHT_WIEDERHOLEN", resourceCulture);
            }
        }
        
        public static string NICHTS {
            get {
                return ResourceManager.GetString("NICHTS", resourceCulture);
            }
        }
        
        public static string NICHTS_UEBERNEHMEN {
            get {
                return ResourceManager.GetString("NICHTS_UEBERNEHMEN", resourceCulture);
            }
        }
        
        public static string NIE {
            get {
                return ResourceManager.GetString("NIE", resourceCulture);
            }
        }
        
        public static string NOCH_KEINE_PROVISIONEN_EINGETRAGEN {
            get {
                return ResourceManager.GetString("NOCH_KEINE_PROVISIONEN_EINGETRAGEN", resourceCulture);
            }
        }
        
        public static string NOCH_NICHT_GEMAHNT {
            get {
                return ResourceManager.GetString("NOCH_NICHT_GEMAHNT", resourceCulture);
            }
        }
        
        public static string NOCH_OFFENE_PROVISIONEN {
            get {
                return ResourceManager.GetString("NOCH_OFFENE_PROVISIONEN", resourceCulture);
            }
        }
        
        public static string NOCH_X_URLAUBSTAGE_UEBRIG_IN_DIESEM_JAHR {
            get {
                return ResourceManager.GetString("NOCH_X_URLAUBSTAGE_UEBRIG_IN_DIESEM_JAHR", resourceCulture);
            }
        }
        
        public static string NORMALER_KOMMENTAR_OHNE_ERINNERUNG {
            get {
                return ResourceManager.GetString("NORMALER_KOMMENTAR_OHNE_ERINNERUNG", resourceCulture);
            }
        }
        
        public static string NOTIZ {
            get {
                return ResourceManager.GetString("NOTIZ", resourceCulture);
            }
        }
        
        public static string NOTIZEN {
            get {
                return ResourceManager.GetString("NOTIZEN", resourceCulture);
            }
        }
        
        public static string NOVEMBER {
            get {
                return ResourceManager.GetString("NOVEMBER", resourceCulture);
            }
        }
        
        public static string NR {
            get {
                return ResourceManager.GetString("NR", resourceCulture);
            }
        }
        
        public static string NULL_ARTIKEL_NACHBESTELLEN {
            get {
                return ResourceManager.GetString("NULL_ARTIKEL_NACHBESTELLEN", resourceCulture);
            }
        }
        
        public static string NUMMER {
            get {
                return ResourceManager.GetString("NUMMER", resourceCulture);
            }
        }
        
        public static string NUMMER_BEREITS_VORHANDEN {
            get {
                return ResourceManager.GetString("NUMMER_BEREITS_VORHANDEN", resourceCulture);
            }
        }
        
        public static string NUMMER_DES_LIEFERANTEN {
            get {
                return ResourceManager.GetString("NUMMER_DES_LIEFERANTEN", resourceCulture);
            }
        }
        
        public static string NUMMER_EXISTIERT_BEREITS {
            get {
                return ResourceManager.GetString("NUMMER_EXISTIERT_BEREITS", resourceCulture);
            }
        }
        
        public static string NUMMER_EXISTIERT_BEREITS_FEHLER {
            get {
                return ResourceManager.GetString("NUMMER_EXISTIERT_BEREITS_FEHLER", resourceCulture);
            }
        }
        
        public static string NUMMER_WIRD_AUF_DIE_NAECHSTE_NUMMER_GESETZT {
            get {
                return ResourceManager.GetString("NUMMER_WIRD_AUF_DIE_NAECHSTE_NUMMER_GESETZT", resourceCulture);
            }
        }
        
        public static string NUMMER_ZURUECKSETZEN {
            get {
                return ResourceManager.GetString("NUMMER_ZURUECKSETZEN", resourceCulture);
            }
        }
        
        public static string NUMMERIERUNG {
            get {
                return ResourceManager.GetString("NUMMERIERUNG", resourceCulture);
            }
        }
        
        public static string NUMMERNAENDERUNG_MIT_DREI_BEISPIELEN {
            get {
                return ResourceManager.GetString("NUMMERNAENDERUNG_MIT_DREI_BEISPIELEN", resourceCulture);
            }
        }
        
        public static string NUMMERNFOLGE_AENDERN_MIT_BSP {
            get {
                return ResourceManager.GetString("NUMMERNFOLGE_AENDERN_MIT_BSP", resourceCulture);
            }
        }
        
        public static string NUMMERNSYSTEM_HAT_SICH_GEAENDERT {
            get {
                return ResourceManager.GetString("NUMMERNSYSTEM_HAT_SICH_GEAENDERT", resourceCulture);
            }
        }
        
        public static string NUMMERNVERGABE {
            get {
                return ResourceManager.GetString("NUMMERNVERGABE", resourceCulture);
            }
        }
        
        public static string NUR_AKTIVE_MITARBEITER {
            get {
                return ResourceManager.GetString("NUR_AKTIVE_MITARBEITER", resourceCulture);
            }
        }
        
        public static string NUR_AUSGEWAEHLTE_GRUPPEN_HOCHLADEN {
            get {
                return ResourceManager.GetString("NUR_AUSGEWAEHLTE_GRUPPEN_HOCHLADEN", resourceCulture);
            }
        }
        
        public static string NUR_BEZAHLTE {
            get {
                return ResourceManager.GetString("NUR_BEZAHLTE", resourceCulture);
            }
        }
        
        public static string NUR_CSV_HOCHLADEN {
            get {
                return ResourceManager.GetString("NUR_CSV_HOCHLADEN", resourceCulture);
            }
        }
        
        public static string NUR_EINEN_KUNDEN_AUSWERTEN {
            get {
                return ResourceManager.GetString("NUR_EINEN_KUNDEN_AUSWERTEN", resourceCulture);
            }
        }
        
        public static string NUR_EINEN_RECHNUNGSSTELLER_AUSWAERTEN {
            get {
                return ResourceManager.GetString("NUR_EINEN_RECHNUNGSSTELLER_AUSWAERTEN", resourceCulture);
            }
        }
        
        public static string NUR_GEAENDERTE_BILDER {
            get {
                return ResourceManager.GetString("NUR_GEAENDERTE_BILDER", resourceCulture);
            }
        }
        
        public static string NUR_GEAENDERTE_DATEN {
            get {
                return ResourceManager.GetString("NUR_GEAENDERTE_DATEN", resourceCulture);
            }
        }
        
        public static string NUR_NEUE_BILDER_HOCHLADEN {
            get {
                return ResourceManager.GetString("NUR_NEUE_BILDER_HOCHLADEN", resourceCulture);
            }
        }
        
        public static string NUR_OFFENE {
            get {
                return ResourceManager.GetString("NUR_OFFENE", resourceCulture);
            }
        }
        
        public static string NUR_OFFENE_BR_FUER_UEBERWEISUNGSLISTEN {
            get {
                return ResourceManager.GetString("NUR_OFFENE_BR_FUER_UEBERWEISUNGSLISTEN", resourceCulture);
            }
        }
        
        public static string NUR_TEXT {
            get {
                return ResourceManager.GetString("NUR_TEXT", resourceCulture);
            }
        }
        
        public static string NUR_UVA {
            get {
                return ResourceManager.GetString("NUR_UVA", resourceCulture);
            }
        }
        
        public static string NUR_VERRECHNETE {
            get {
                return ResourceManager.GetString("NUR_VERRECHNETE", resourceCulture);
            }
        }
        
        public static string ODER {
            get {
                return ResourceManager.GetString("ODER", resourceCulture);
            }
        }
        
        public static string OEFFNEN {
            get {
                return ResourceManager.GetString("OEFFNEN", resourceCulture);
            }
        }
        
        public static string OEFFNUNGSZEITEN {
            get {
                return ResourceManager.GetString("OEFFNUNGSZEITEN", resourceCulture);
            }
        }
        
        public static string OESTERREICH {
            get {
                return ResourceManager.GetString("OESTERREICH", resourceCulture);
            }
        }
        
        public static string OFFEN {
            get {
                return ResourceManager.GetString("OFFEN", resourceCulture);
            }
        }
        
        public static string OFFENE_POSTEN {
            get {
                return ResourceManager.GetString("OFFENE_POSTEN", resourceCulture);
            }
        }
        
        public static string OFFENE_POSTEN_BR_EXPORTIEREN {
            get {
                return ResourceManager.GetString("OFFENE_POSTEN_BR_EXPORTIEREN", resourceCulture);
            }
        }
        
        public static string OFFENE_POSTEN_NEUE_BUCHUNG {
            get {
                return ResourceManager.GetString("OFFENE_POSTEN_NEUE_BUCHUNG", resourceCulture);
            }
        }
        
        public static string OFFENER_BETRAG {
            get {
                return ResourceManager.GetString("OFFENER_BETRAG", resourceCulture);
            }
        }
        
        public static string OFFICEFAX {
            get {
                return ResourceManager.GetString("OFFICEFAX", resourceCulture);
            }
        }
        
        public static string OFFICEMAIL {
            get {
                return ResourceManager.GetString("OFFICEMAIL", resourceCulture);
            }
        }
        
        public static string OFFICETELEFON {
            get {
                return ResourceManager.GetString("OFFICETELEFON", resourceCulture);
            }
        }
        
        public static string OHNE_SPEICHERN_BEENDEN_FRAGE {
            get {
                return ResourceManager.GetString("OHNE_SPEICHERN_BEENDEN_FRAGE", resourceCulture);
            }
        }
        
        public static string OHNE_SPEICHERN_SCHLIESSEN_FRAGE {
            get {
                return ResourceManager.GetString("OHNE_SPEICHERN_SCHLIESSEN_FRAGE", resourceCulture);
            }
        }
        
        public static string OKTOBER {
            get {
                return ResourceManager.GetString("OKTOBER", resourceCulture);
            }
        }
        
        public static string ONLINE {
            get {
                return ResourceManager.GetString("ONLINE", resourceCulture);
            }
        }
        
        public static string ONLINE_AKTIVIERUNG {
            get {
                return ResourceManager.GetString("ONLINE_AKTIVIERUNG", resourceCulture);
            }
        }
        
        public static string ONLINE_AKTIVIERUNG_GEHT_NCIHT {
            get {
                return ResourceManager.GetString("ONLINE_AKTIVIERUNG_GEHT_NCIHT", resourceCulture);
            }
        }
        
        public static string ONLINE_DATENBANK_HERUNTERLADEN {
            get {
                return ResourceManager.GetString("ONLINE_DATENBANK_HERUNTERLADEN", resourceCulture);
            }
        }
        
        public static string ONLINE_HILFE_AUFRUFEN {
            get {
                return ResourceManager.GetString("ONLINE_HILFE_AUFRUFEN", resourceCulture);
            }
        }
        
        public static string ONLINE_SUPPORT {
            get {
                return ResourceManager.GetString("ONLINE_SUPPORT", resourceCulture);
            }
        }
        
        public static string ONLINE_VORLAGEN_IN_REPORTS_SPEICHERN {
            get {
                return ResourceManager.GetString("ONLINE_VORLAGEN_IN_REPORTS_SPEICHERN", resourceCulture);
            }
        }
        
        public static string OPTIMIEREN {
            get {
                return ResourceManager.GetString("OPTIMIEREN", resourceCulture);
            }
        }
        
        public static string ORDNER_NICHT_GEFUNDEN {
            get {
                return ResourceManager.GetString("ORDNER_NICHT_GEFUNDEN", resourceCulture);
            }
        }
        
        public static string ORDNER_OEFFNEN {
            get {
                return ResourceManager.GetString("ORDNER_OEFFNEN", resourceCulture);
            }
        }
        
        public static string ORDNER_WAEHLEN {
            get {
                return ResourceManager.GetString("ORDNER_WAEHLEN", resourceCulture);
            }
        }
        
        public static string ORT {
            get {
                return ResourceManager.GetString("ORT", resourceCulture);
            }
        }
        
        public static string PACKMITTEL {
            get {
                return ResourceManager.GetString("PACKMITTEL", resourceCulture);
            }
        }
        
        public static string PACKMITTEL_KG {
            get {
                return ResourceManager.GetString("PACKMITTEL_KG", resourceCulture);
            }
        }
        
        public static string PACKMITTELGEWICHT {
            get {
                return ResourceManager.GetString("PACKMITTELGEWICHT", resourceCulture);
            }
        }
        
        public static string PASSIVER_MODUS {
            get {
                return ResourceManager.GetString("PASSIVER_MODUS", resourceCulture);
            }
        }
        
        public static string PASSWORT {
            get {
                return ResourceManager.GetString("PASSWORT", resourceCulture);
            }
        }
        
        public static string PASSWORT_AENDERN {
            get {
                return ResourceManager.GetString("PASSWORT_AENDERN", resourceCulture);
            }
        }
        
        public static string PAUSE {
            get {
                return ResourceManager.GetString("PAUSE", resourceCulture);
            }
        }
        
        public static string PDF {
            get {
                return ResourceManager.GetString("PDF", resourceCulture);
            }
        }
        
        public static string PDF_SPEICHERN {
            get {
                return ResourceManager.GetString("PDF_SPEICHERN", resourceCulture);
            }
        }
        
        public static string PDF_WIRD_ERSTELLT {
            get {
                return ResourceManager.GetString("PDF_WIRD_ERSTELLT", resourceCulture);
            }
        }
        
        public static string PDF_WURDE_ERSTELLT {
            get {
                return ResourceManager.GetString("PDF_WURDE_ERSTELLT", resourceCulture);
            }
        }
        
        public static string PER_EMAIL_SENDEN {
            get {
                return ResourceManager.GetString("PER_EMAIL_SENDEN", resourceCulture);
            }
        }
        
        public static string PFAD {
            get {
                return ResourceManager.GetString("PFAD", resourceCulture);
            }
        }
        
        public static string PLATZHALTER {
            get {
                return ResourceManager.GetString("PLATZHALTER", resourceCulture);
            }
        }
        
        public static string PLATZHALTER_BRUTTO_BETRAG {
            get {
                return ResourceManager.GetString("PLATZHALTER_BRUTTO_BETRAG", resourceCulture);
            }
        }
        
        public static string PLATZHALTER_DATUM {
            get {
                return ResourceManager.GetString("PLATZHALTER_DATUM", resourceCulture);
            }
        }
        
        public static string PLATZHALTER_ERSPARNIS {
            get {
                return ResourceManager.GetString("PLATZHALTER_ERSPARNIS", resourceCulture);
            }
        }
        
        public static string PLATZHALTER_REDUZIERTER_BETRAG {
            get {
                return ResourceManager.GetString("PLATZHALTER_REDUZIERTER_BETRAG", resourceCulture);
            }
        }
    }
}
