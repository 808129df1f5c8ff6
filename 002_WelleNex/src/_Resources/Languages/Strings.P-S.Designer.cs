namespace WelleNex._Resources.Languages {
    public partial class Strings {
        
        public static string PLATZHALTER_SKONTO {
            get {
                return ResourceManager.GetString("PLATZHALTER_SKONTO", resourceCulture);
            }
        }
        
        public static string PLATZHALTER_TAGE {
            get {
                return ResourceManager.GetString("PLATZHALTER_TAGE", resourceCulture);
            }
        }
        
        public static string PLATZHALTER_WAEHRUNG {
            get {
                return ResourceManager.GetString("PLATZHALTER_WAEHRUNG", resourceCulture);
            }
        }
        
        public static string PLUS {
            get {
                return ResourceManager.GetString("PLUS", resourceCulture);
            }
        }
        
        public static string PLZ {
            get {
                return ResourceManager.GetString("PLZ", resourceCulture);
            }
        }
        
        public static string PLZ_IST_GLEICH {
            get {
                return ResourceManager.GetString("PLZ_IST_GLEICH", resourceCulture);
            }
        }
        
        public static string PLZ_UND_ORT {
            get {
                return ResourceManager.GetString("PLZ_UND_ORT", resourceCulture);
            }
        }
        
        public static string PLZ_VON {
            get {
                return ResourceManager.GetString("PLZ_VON", resourceCulture);
            }
        }
        
        public static string PORT {
            get {
                return ResourceManager.GetString("PORT", resourceCulture);
            }
        }
        
        public static string POSITION {
            get {
                return ResourceManager.GetString("POSITION", resourceCulture);
            }
        }
        
        public static string POSITIONEN {
            get {
                return ResourceManager.GetString("POSITIONEN", resourceCulture);
            }
        }
        
        public static string POSNR {
            get {
                return ResourceManager.GetString("POSNR", resourceCulture);
            }
        }
        
        public static string POSNR_MANUELL {
            get {
                return ResourceManager.GetString("POSNR_MANUELL", resourceCulture);
            }
        }
        
        public static string PREIS {
            get {
                return ResourceManager.GetString("PREIS", resourceCulture);
            }
        }
        
        public static string PREISE_LAGER {
            get {
                return ResourceManager.GetString("PREISE_LAGER", resourceCulture);
            }
        }
        
        public static string PREISLISTE {
            get {
                return ResourceManager.GetString("PREISLISTE", resourceCulture);
            }
        }
        
        public static string PREMIUM {
            get {
                return ResourceManager.GetString("PREMIUM", resourceCulture);
            }
        }
        
        public static string PRIVAT {
            get {
                return ResourceManager.GetString("PRIVAT", resourceCulture);
            }
        }
        
        public static string PRIVATEMAIL {
            get {
                return ResourceManager.GetString("PRIVATEMAIL", resourceCulture);
            }
        }
        
        public static string PRIVATTELEFON1 {
            get {
                return ResourceManager.GetString("PRIVATTELEFON1", resourceCulture);
            }
        }
        
        public static string PRIVATTELEFON2 {
            get {
                return ResourceManager.GetString("PRIVATTELEFON2", resourceCulture);
            }
        }
        
        public static string PRODUKT {
            get {
                return ResourceManager.GetString("PRODUKT", resourceCulture);
            }
        }
        
        public static string PRODUKT_DARF_NICHT_RABATTIERT_WERDEN_FORTFAHREN {
            get {
                return ResourceManager.GetString("PRODUKT_DARF_NICHT_RABATTIERT_WERDEN_FORTFAHREN", resourceCulture);
            }
        }
        
        public static string PRODUKT_KANN_NICHT_RABATTIERT_WERDEN_RABATT_WIRD_AUF_0PROZENT_GESETZT {
            get {
                return ResourceManager.GetString("PRODUKT_KANN_NICHT_RABATTIERT_WERDEN_RABATT_WIRD_AUF_0PROZENT_GESETZT", resourceCulture);
            }
        }
        
        public static string PRODUKTE {
            get {
                return ResourceManager.GetString("PRODUKTE", resourceCulture);
            }
        }
        
        public static string PRODUKTINFORMATIONEN {
            get {
                return ResourceManager.GetString("PRODUKTINFORMATIONEN", resourceCulture);
            }
        }
        
        public static string PRODUKTLISTE {
            get {
                return ResourceManager.GetString("PRODUKTLISTE", resourceCulture);
            }
        }
        
        public static string PROGNOSE {
            get {
                return ResourceManager.GetString("PROGNOSE", resourceCulture);
            }
        }
        
        public static string PROGRAMMDATEN_KONNTEN_NICHT_GELADEN_WERDEN_NEUSTART {
            get {
                return ResourceManager.GetString("PROGRAMMDATEN_KONNTEN_NICHT_GELADEN_WERDEN_NEUSTART", resourceCulture);
            }
        }
        
        public static string PROJEKT {
            get {
                return ResourceManager.GetString("PROJEKT", resourceCulture);
            }
        }
        
        public static string PROJEKTE {
            get {
                return ResourceManager.GetString("PROJEKTE", resourceCulture);
            }
        }
        
        public static string PROJEKTVERWALTUNG {
            get {
                return ResourceManager.GetString("PROJEKTVERWALTUNG", resourceCulture);
            }
        }
        
        public static string PROJEKTZEITEN {
            get {
                return ResourceManager.GetString("PROJEKTZEITEN", resourceCulture);
            }
        }
        
        public static string PROVISION_IN_PROZ {
            get {
                return ResourceManager.GetString("PROVISION_IN_PROZ", resourceCulture);
            }
        }
        
        public static string PROVISIONEN {
            get {
                return ResourceManager.GetString("PROVISIONEN", resourceCulture);
            }
        }
        
        public static string PROVISIONEN_DRUCKEN {
            get {
                return ResourceManager.GetString("PROVISIONEN_DRUCKEN", resourceCulture);
            }
        }
        
        public static string PROVISIONEN_FUER_DIE_KOMPLETTE_RECHNUNG {
            get {
                return ResourceManager.GetString("PROVISIONEN_FUER_DIE_KOMPLETTE_RECHNUNG", resourceCulture);
            }
        }
        
        public static string PROVISIONEN_PRO_POSITION {
            get {
                return ResourceManager.GetString("PROVISIONEN_PRO_POSITION", resourceCulture);
            }
        }
        
        public static string PROZ_P_A {
            get {
                return ResourceManager.GetString("PROZ_P_A", resourceCulture);
            }
        }
        
        public static string PROZ_PRO_JAHR {
            get {
                return ResourceManager.GetString("PROZ_PRO_JAHR", resourceCulture);
            }
        }
        
        public static string PROZ_RABATT {
            get {
                return ResourceManager.GetString("PROZ_RABATT", resourceCulture);
            }
        }
        
        public static string PROZENT_MAXIMALER_RABATT {
            get {
                return ResourceManager.GetString("PROZENT_MAXIMALER_RABATT", resourceCulture);
            }
        }
        
        public static string PROZENT_SKONTO_BEI_ZAHLUNG_INNERHALB_VON {
            get {
                return ResourceManager.GetString("PROZENT_SKONTO_BEI_ZAHLUNG_INNERHALB_VON", resourceCulture);
            }
        }
        
        public static string PROZENT_VAT {
            get {
                return ResourceManager.GetString("PROZENT_VAT", resourceCulture);
            }
        }
        
        public static string PROZENTZEICHEN {
            get {
                return ResourceManager.GetString("PROZENTZEICHEN", resourceCulture);
            }
        }
        
        public static string QUARTAL {
            get {
                return ResourceManager.GetString("QUARTAL", resourceCulture);
            }
        }
        
        public static string QUELLE {
            get {
                return ResourceManager.GetString("QUELLE", resourceCulture);
            }
        }
        
        public static string RABATT {
            get {
                return ResourceManager.GetString("RABATT", resourceCulture);
            }
        }
        
        public static string RABATT_ABZIEHEN {
            get {
                return ResourceManager.GetString("RABATT_ABZIEHEN", resourceCulture);
            }
        }
        
        public static string RABATT_DAZURECHNEN {
            get {
                return ResourceManager.GetString("RABATT_DAZURECHNEN", resourceCulture);
            }
        }
        
        public static string RABATT_HINZUFUEGEN {
            get {
                return ResourceManager.GetString("RABATT_HINZUFUEGEN", resourceCulture);
            }
        }
        
        public static string RABATT_PROZ {
            get {
                return ResourceManager.GetString("RABATT_PROZ", resourceCulture);
            }
        }
        
        public static string RABATTFAEHIG {
            get {
                return ResourceManager.GetString("RABATTFAEHIG", resourceCulture);
            }
        }
        
        public static string RECHNUNG {
            get {
                return ResourceManager.GetString("RECHNUNG", resourceCulture);
            }
        }
        
        public static string RECHNUNG_AN_INKASSOBUERO_SENDEN {
            get {
                return ResourceManager.GetString("RECHNUNG_AN_INKASSOBUERO_SENDEN", resourceCulture);
            }
        }
        
        public static string RECHNUNG_BEREITS_AUF_MAHNUNGSSTOP {
            get {
                return ResourceManager.GetString("RECHNUNG_BEREITS_AUF_MAHNUNGSSTOP", resourceCulture);
            }
        }
        
        public static string RECHNUNG_IST_FAELLIG_NACH {
            get {
                return ResourceManager.GetString("RECHNUNG_IST_FAELLIG_NACH", resourceCulture);
            }
        }
        
        public static string RECHNUNG_LOESCHEN {
            get {
                return ResourceManager.GetString("RECHNUNG_LOESCHEN", resourceCulture);
            }
        }
        
        public static string RECHNUNG_STORNIEREN {
            get {
                return ResourceManager.GetString("RECHNUNG_STORNIEREN", resourceCulture);
            }
        }
        
        public static string RECHNUNG_SUCHEN {
            get {
                return ResourceManager.GetString("RECHNUNG_SUCHEN", resourceCulture);
            }
        }
        
        public static string RECHNUNG_X_VOM_Y {
            get {
                return ResourceManager.GetString("RECHNUNG_X_VOM_Y", resourceCulture);
            }
        }
        
        public static string RECHNUNGEN {
            get {
                return ResourceManager.GetString("RECHNUNGEN", resourceCulture);
            }
        }
        
        public static string RECHNUNGSART {
            get {
                return ResourceManager.GetString("RECHNUNGSART", resourceCulture);
            }
        }
        
        public static string RECHNUNGSBETRAG {
            get {
                return ResourceManager.GetString("RECHNUNGSBETRAG", resourceCulture);
            }
        }
        
        public static string RECHNUNGSBEZEICHNUNG {
            get {
                return ResourceManager.GetString("RECHNUNGSBEZEICHNUNG", resourceCulture);
            }
        }
        
        public static string RECHNUNGSINFORMATIONEN {
            get {
                return ResourceManager.GetString("RECHNUNGSINFORMATIONEN", resourceCulture);
            }
        }
        
        public static string RECHNUNGSNUMMER {
            get {
                return ResourceManager.GetString("RECHNUNGSNUMMER", resourceCulture);
            }
        }
        
        public static string RECHNUNGSSTELLER {
            get {
                return ResourceManager.GetString("RECHNUNGSSTELLER", resourceCulture);
            }
        }
        
        public static string RECHNUNGSSUMME_BRUTTO {
            get {
                return ResourceManager.GetString("RECHNUNGSSUMME_BRUTTO", resourceCulture);
            }
        }
        
        public static string RECHNUNGSSUMME_BRUTTO_X {
            get {
                return ResourceManager.GetString("RECHNUNGSSUMME_BRUTTO_X", resourceCulture);
            }
        }
        
        public static string RECHNUNGSSUMME_NETTO {
            get {
                return ResourceManager.GetString("RECHNUNGSSUMME_NETTO", resourceCulture);
            }
        }
        
        public static string RECHNUNGSWIEDERHOLUNG {
            get {
                return ResourceManager.GetString("RECHNUNGSWIEDERHOLUNG", resourceCulture);
            }
        }
        
        public static string RECHNUNGSWIEDERHOLUNGEN {
            get {
                return ResourceManager.GetString("RECHNUNGSWIEDERHOLUNGEN", resourceCulture);
            }
        }
        
        public static string RECHTSBUENDIG {
            get {
                return ResourceManager.GetString("RECHTSBUENDIG", resourceCulture);
            }
        }
        
        public static string RECHTSCHREIBPRÜFUNG_AKTIVIEREN {
            get {
                return ResourceManager.GetString("RECHTSCHREIBPRÜFUNG_AKTIVIEREN", resourceCulture);
            }
        }
        
        public static string REFERENZ {
            get {
                return ResourceManager.GetString("REFERENZ", resourceCulture);
            }
        }
        
        public static string REGISTRIERUNGSDATUM {
            get {
                return ResourceManager.GetString("REGISTRIERUNGSDATUM", resourceCulture);
            }
        }
        
        public static string REPORTSDATEI_WURDE_NICHT_GEFUNDEN {
            get {
                return ResourceManager.GetString("REPORTSDATEI_WURDE_NICHT_GEFUNDEN", resourceCulture);
            }
        }
        
        public static string RGNR {
            get {
                return ResourceManager.GetString("RGNR", resourceCulture);
            }
        }
        
        public static string RICHTUNG {
            get {
                return ResourceManager.GetString("RICHTUNG", resourceCulture);
            }
        }
        
        public static string ROT_DIE_DATENBANK_KONNTE_NICHT_USW {
            get {
                return ResourceManager.GetString("ROT_DIE_DATENBANK_KONNTE_NICHT_USW", resourceCulture);
            }
        }
        
        public static string RUECKGAENGIG {
            get {
                return ResourceManager.GetString("RUECKGAENGIG", resourceCulture);
            }
        }
        
        public static string SALDO {
            get {
                return ResourceManager.GetString("SALDO", resourceCulture);
            }
        }
        
        public static string SAMMEL_UND_SCHLUSSRECHNUNGEN_DUERFEN_NUR_USW {
            get {
                return ResourceManager.GetString("SAMMEL_UND_SCHLUSSRECHNUNGEN_DUERFEN_NUR_USW", resourceCulture);
            }
        }
        
        public static string SAMMELRECHNUNG {
            get {
                return ResourceManager.GetString("SAMMELRECHNUNG", resourceCulture);
            }
        }
        
        public static string SAMSTAG {
            get {
                return ResourceManager.GetString("SAMSTAG", resourceCulture);
            }
        }
        
        public static string SCANNER_AUSLESEN {
            get {
                return ResourceManager.GetString("SCANNER_AUSLESEN", resourceCulture);
            }
        }
        
        public static string SCHLIESSEN {
            get {
                return ResourceManager.GetString("SCHLIESSEN", resourceCulture);
            }
        }
        
        public static string SCHLUSSRECHNUNG {
            get {
                return ResourceManager.GetString("SCHLUSSRECHNUNG", resourceCulture);
            }
        }
        
        public static string SCHLUSSRECHNUNG_ERSTELLEN {
            get {
                return ResourceManager.GetString("SCHLUSSRECHNUNG_ERSTELLEN", resourceCulture);
            }
        }
        
        public static string SCHLUSSTEXT {
            get {
                return ResourceManager.GetString("SCHLUSSTEXT", resourceCulture);
            }
        }
        
        public static string SCHREIBEN_SIE_EINEN_NEUEN_EINTRAG {
            get {
                return ResourceManager.GetString("SCHREIBEN_SIE_EINEN_NEUEN_EINTRAG", resourceCulture);
            }
        }
        
        public static string SCHRIFTFARBE {
            get {
                return ResourceManager.GetString("SCHRIFTFARBE", resourceCulture);
            }
        }
        
        public static string SCHRITT_1VON5 {
            get {
                return ResourceManager.GetString("SCHRITT_1VON5", resourceCulture);
            }
        }
        
        public static string SCHRITT_2VON5 {
            get {
                return ResourceManager.GetString("SCHRITT_2VON5", resourceCulture);
            }
        }
        
        public static string SCHRITT_3VON5 {
            get {
                return ResourceManager.GetString("SCHRITT_3VON5", resourceCulture);
            }
        }
        
        public static string SCHRITT_4VON5 {
            get {
                return ResourceManager.GetString("SCHRITT_4VON5", resourceCulture);
            }
        }
        
        public static string SCHRITT_5VON5 {
            get {
                return ResourceManager.GetString("SCHRITT_5VON5", resourceCulture);
            }
        }
        
        public static string SCHWARZ {
            get {
                return ResourceManager.GetString("SCHWARZ", resourceCulture);
            }
        }
        
        public static string SCHWEIZ {
            get {
                return ResourceManager.GetString("SCHWEIZ", resourceCulture);
            }
        }
        
        public static string SEIT_DEM {
            get {
                return ResourceManager.GetString("SEIT_DEM", resourceCulture);
            }
        }
        
        public static string SELECTED_FOR_EXPORT {
            get {
                return ResourceManager.GetString("SELECTED_FOR_EXPORT", resourceCulture);
            }
        }
        
        public static string SEMIKOLON {
            get {
                return ResourceManager.GetString("SEMIKOLON", resourceCulture);
            }
        }
        
        public static string SENDEN {
            get {
                return ResourceManager.GetString("SENDEN", resourceCulture);
            }
        }
        
        public static string SEPTEMBER {
            get {
                return ResourceManager.GetString("SEPTEMBER", resourceCulture);
            }
        }
        
        public static string SERIENNUMMER {
            get {
                return ResourceManager.GetString("SERIENNUMMER", resourceCulture);
            }
        }
        
        public static string SERIENNUMMER_EINGEBEN {
            get {
                return ResourceManager.GetString("SERIENNUMMER_EINGEBEN", resourceCulture);
            }
        }
        
        public static string SERIENNUMMER_GESPERRT {
            get {
                return ResourceManager.GetString("SERIENNUMMER_GESPERRT", resourceCulture);
            }
        }
        
        public static string SERIENNUMMER_KAUFEN {
            get {
                return ResourceManager.GetString("SERIENNUMMER_KAUFEN", resourceCulture);
            }
        }
        
        public static string SERIENNUMMER_WURDE_GESPERRT {
            get {
                return ResourceManager.GetString("SERIENNUMMER_WURDE_GESPERRT", resourceCulture);
            }
        }
        
        public static string SERIENNUMMER_WURDE_ZU_OFT_AKTIVIERT {
            get {
                return ResourceManager.GetString("SERIENNUMMER_WURDE_ZU_OFT_AKTIVIERT", resourceCulture);
            }
        }
        
        public static string SERIENNUMMER_ZU_OFT_VERWENDET {
            get {
                return ResourceManager.GetString("SERIENNUMMER_ZU_OFT_VERWENDET", resourceCulture);
            }
        }
        
        public static string SERVER_EINRICHTEN {
            get {
                return ResourceManager.GetString("SERVER_EINRICHTEN", resourceCulture);
            }
        }
        
        public static string SERVER_ODER_EIN_NORMALER_COMPUTER_USW {
            get {
                return ResourceManager.GetString("SERVER_ODER_EIN_NORMALER_COMPUTER_USW", resourceCulture);
            }
        }
        
        public static string SETTING_HAT_BEREITS_EINE_GRUPPE {
            get {
                return ResourceManager.GetString("SETTING_HAT_BEREITS_EINE_GRUPPE", resourceCulture);
            }
        }
        
        public static string SETZEN_VON_ARTIKELBILD_FEHLGESCHLAGEN {
            get {
                return ResourceManager.GetString("SETZEN_VON_ARTIKELBILD_FEHLGESCHLAGEN", resourceCulture);
            }
        }
        
        public static string SICHERN {
            get {
                return ResourceManager.GetString("SICHERN", resourceCulture);
            }
        }
        
        public static string SICHERUNG_WAR_ERFOLGREICH {
            get {
                return ResourceManager.GetString("SICHERUNG_WAR_ERFOLGREICH", resourceCulture);
            }
        }
        
        public static string SIE_HABEN_5_FELDER__FUER_ARTIKEL_ZUR_VERFUEGUNG {
            get {
                return ResourceManager.GetString("SIE_HABEN_5_FELDER__FUER_ARTIKEL_ZUR_VERFUEGUNG", resourceCulture);
            }
        }
        
        public static string SIE_HABEN_KEINE_SERIENNUMMER {
            get {
                return ResourceManager.GetString("SIE_HABEN_KEINE_SERIENNUMMER", resourceCulture);
            }
        }
        
        public static string SIE_HABEN_KEINEN_DRUCKER_GEWAEHLT {
            get {
                return ResourceManager.GetString("SIE_HABEN_KEINEN_DRUCKER_GEWAEHLT", resourceCulture);
            }
        }
        
        public static string SIE_HABEN_MEHR_ALS_EINEN_KUNDEN_AUSGEWAEHLT {
            get {
                return ResourceManager.GetString("SIE_HABEN_MEHR_ALS_EINEN_KUNDEN_AUSGEWAEHLT", resourceCulture);
            }
        }
        
        public static string SIE_HABEN_NOCH_KEINE_AUFTRAEGE_AN_DAS_INKASSOBUERO_GESENDET {
            get {
                return ResourceManager.GetString("SIE_HABEN_NOCH_KEINE_AUFTRAEGE_AN_DAS_INKASSOBUERO_GESENDET", resourceCulture);
            }
        }
        
        public static string SIE_HABEN_NOCH_X_ZEICHEN_UEBRIG {
            get {
                return ResourceManager.GetString("SIE_HABEN_NOCH_X_ZEICHEN_UEBRIG", resourceCulture);
            }
        }
        
        public static string SIE_HABEN_VERSUCHT_MIT_EINEM_NICHT_INSTALLIERTEM_USW {
            get {
                return ResourceManager.GetString("SIE_HABEN_VERSUCHT_MIT_EINEM_NICHT_INSTALLIERTEM_USW", resourceCulture);
            }
        }
        
        public static string SIE_HABEN_VERSUCHT_ZEICHEN_IN_EIN_ZAHLENFELD_EINZUGEBEN {
            get {
                return ResourceManager.GetString("SIE_HABEN_VERSUCHT_ZEICHEN_IN_EIN_ZAHLENFELD_EINZUGEBEN", resourceCulture);
            }
        }
        
        public static string SIE_KOENNEN_DIE_LETZTE_VERBLEIBENDE_KASSEN_USW {
            get {
                return ResourceManager.GetString("SIE_KOENNEN_DIE_LETZTE_VERBLEIBENDE_KASSEN_USW", resourceCulture);
            }
        }
        
        public static string SIE_KOENNEN_DIESE_RECHNUNG_NICHT_MAHNEN {
            get {
                return ResourceManager.GetString("SIE_KOENNEN_DIESE_RECHNUNG_NICHT_MAHNEN", resourceCulture);
            }
        }
        
        public static string SIE_KOENNEN_HIER_DIE_ART_DER_EGR_FESTLEGEN {
            get {
                return ResourceManager.GetString("SIE_KOENNEN_HIER_DIE_ART_DER_EGR_FESTLEGEN", resourceCulture);
            }
        }
        
        public static string SIE_KOENNEN_HIER_DIE_REIHENFOLGE_DER_EINGABE_FESTLEGEN_USW {
            get {
                return ResourceManager.GetString("SIE_KOENNEN_HIER_DIE_REIHENFOLGE_DER_EINGABE_FESTLEGEN_USW", resourceCulture);
            }
        }
        
        public static string SIE_KOENNEN_KBO_NOCH_X_TAGE_LANG_TESTEN {
            get {
                return ResourceManager.GetString("SIE_KOENNEN_KBO_NOCH_X_TAGE_LANG_TESTEN", resourceCulture);
            }
        }
        
        public static string SIE_KOENNEN_WELLENEX_NOCH_X_TAGE_TESTEN {
            get {
                return ResourceManager.GetString("SIE_KOENNEN_WELLENEX_NOCH_X_TAGE_TESTEN", resourceCulture);
            }
        }
        
        public static string SIE_KOENNEN_STORNIERTE_RECHNUNGEN_NICHT_ENTSTORNIEREN {
            get {
                return ResourceManager.GetString("SIE_KOENNEN_STORNIERTE_RECHNUNGEN_NICHT_ENTSTORNIEREN", resourceCulture);
            }
        }
        
        public static string SIE_MUESSEN_EINE_BEZIEHUNG_AUSWAEHLEN_UM_ZU_UEBERNEHMEN {
            get {
                return ResourceManager.GetString("SIE_MUESSEN_EINE_BEZIEHUNG_AUSWAEHLEN_UM_ZU_UEBERNEHMEN", resourceCulture);
            }
        }
        
        public static string SIE_MUESSEN_EINEN_ANSPRECHPARTNER_AUSWAEHLEN_UM_ZU_UEBERNEHMEN {
            get {
                return ResourceManager.GetString("SIE_MUESSEN_EINEN_ANSPRECHPARTNER_AUSWAEHLEN_UM_ZU_UEBERNEHMEN", resourceCulture);
            }
        }
        
        public static string SIE_MUESSEN_EINEN_KUNDEN_WAEHLEN {
            get {
                return ResourceManager.GetString("SIE_MUESSEN_EINEN_KUNDEN_WAEHLEN", resourceCulture);
            }
        }
        
        public static string SIE_MUESSEN_EINEN_RECHNUNGSSTELLER_AUSWAEHLEN {
            get {
                return ResourceManager.GetString("SIE_MUESSEN_EINEN_RECHNUNGSSTELLER_AUSWAEHLEN", resourceCulture);
            }
        }
        
        public static string SIE_MUESSEN_MIN_EIN_KASSENBUCH_HABEN {
            get {
                return ResourceManager.GetString("SIE_MUESSEN_MIN_EIN_KASSENBUCH_HABEN", resourceCulture);
            }
        }
        
        public static string SIE_MUESSEN_MINDESTENS_EINEN_LIEFERANTEN_ANLEGEN_UM_USW {
            get {
                return ResourceManager.GetString("SIE_MUESSEN_MINDESTENS_EINEN_LIEFERANTEN_ANLEGEN_UM_USW", resourceCulture);
            }
        }
        
        public static string SIGNATUR {
            get {
                return ResourceManager.GetString("SIGNATUR", resourceCulture);
            }
        }
        
        public static string SIGNATUR_WURDE_NICHT_GEFUNDEN {
            get {
                return ResourceManager.GetString("SIGNATUR_WURDE_NICHT_GEFUNDEN", resourceCulture);
            }
        }
        
        public static string SIGNATURNAME_DARF_KEINE_SONDERZEICHEN {
            get {
                return ResourceManager.GetString("SIGNATURNAME_DARF_KEINE_SONDERZEICHEN", resourceCulture);
            }
        }
        
        public static string SIGNATURNAME_DARF_NICHT_LEER_SEIN {
            get {
                return ResourceManager.GetString("SIGNATURNAME_DARF_NICHT_LEER_SEIN", resourceCulture);
            }
        }
        
        public static string SIGNATURNAME_VERGEBEN {
            get {
                return ResourceManager.GetString("SIGNATURNAME_VERGEBEN", resourceCulture);
            }
        }
        
        public static string SIND_SIE_SICHER_DASS_SIE {
            get {
                return ResourceManager.GetString("SIND_SIE_SICHER_DASS_SIE", resourceCulture);
            }
        }
        
        public static string SIND_SIE_SICHER_DASS_SIE_DEN_MANDANTEN {
            get {
                return ResourceManager.GetString("SIND_SIE_SICHER_DASS_SIE_DEN_MANDANTEN", resourceCulture);
            }
        }
        
        public static string SIND_SIE_SICHER_DASS_SIE_EGR_LOESCHEN_WOLLEN {
            get {
                return ResourceManager.GetString("SIND_SIE_SICHER_DASS_SIE_EGR_LOESCHEN_WOLLEN", resourceCulture);
            }
        }
        
        public static string SIND_SIE_SICHER_FRAGE {
            get {
                return ResourceManager.GetString("SIND_SIE_SICHER_FRAGE", resourceCulture);
            }
        }
        
        public static string SKONTO {
            get {
                return ResourceManager.GetString("SKONTO", resourceCulture);
            }
        }
        
        public static string SKONTO_BETRAG {
            get {
                return ResourceManager.GetString("SKONTO_BETRAG", resourceCulture);
            }
        }
        
        public static string SKONTO_DV_DARSTELLUNG_STANDARD {
            get {
                return ResourceManager.GetString("SKONTO_DV_DARSTELLUNG_STANDARD", resourceCulture);
            }
        }
        
        public static string SKONTO_IN_PROZ {
            get {
                return ResourceManager.GetString("SKONTO_IN_PROZ", resourceCulture);
            }
        }
        
        public static string SKONTO_IN_PROZENT {
            get {
                return ResourceManager.GetString("SKONTO_IN_PROZENT", resourceCulture);
            }
        }
        
        public static string SKONTO_TEXT {
            get {
                return ResourceManager.GetString("SKONTO_TEXT", resourceCulture);
            }
        }
        
        public static string SKONTODATUM {
            get {
                return ResourceManager.GetString("SKONTODATUM", resourceCulture);
            }
        }
        
        public static string SMART {
            get {
                return ResourceManager.GetString("SMART", resourceCulture);
            }
        }
        
        public static string SMTP_SERVER {
            get {
                return ResourceManager.GetString("SMTP_SERVER", resourceCulture);
            }
        }
        
        public static string SOLL {
            get {
                return ResourceManager.GetString("SOLL", resourceCulture);
            }
        }
        
        public static string SOLL_DAS_PRODUKT {
            get {
                return ResourceManager.GetString("SOLL_DAS_PRODUKT", resourceCulture);
            }
        }
        
        public static string SOLL_DER_EINTRAG_WIRKLICH_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("SOLL_DER_EINTRAG_WIRKLICH_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        public static string SOLL_DER_KOMMENTAR_WIRKLICH_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("SOLL_DER_KOMMENTAR_WIRKLICH_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        public static string SOLL_DER_SPEDITEUR {
            get {
                return ResourceManager.GetString("SOLL_DER_SPEDITEUR", resourceCulture);
            }
        }
        
        public static string SOLL_X_Y_NR_Z_MIT_DEM_BETREFF_USW {
            get {
                return ResourceManager.GetString("SOLL_X_Y_NR_Z_MIT_DEM_BETREFF_USW", resourceCulture);
            }
        }
        
        public static string SOLLEN_DIE_X_AUSGEWAEHLTEN_Y_WIRKLICH_GELOESCHT_WERDEN {
            get {
                return ResourceManager.GetString("SOLLEN_DIE_X_AUSGEWAEHLTEN_Y_WIRKLICH_GELOESCHT_WERDEN", resourceCulture);
            }
        }
        
        public static string SOLLSTUNDEN {
            get {
                return ResourceManager.GetString("SOLLSTUNDEN", resourceCulture);
            }
        }
        
        public static string SOLLSTUNDEN_PRO_TAG {
            get {
                return ResourceManager.GetString("SOLLSTUNDEN_PRO_TAG", resourceCulture);
            }
        }
        
        public static string SOLLSTUNDEN_X_STUNDEN {
            get {
                return ResourceManager.GetString("SOLLSTUNDEN_X_STUNDEN", resourceCulture);
            }
        }
        
        public static string SONDERURLAUB {
            get {
                return ResourceManager.GetString("SONDERURLAUB", resourceCulture);
            }
        }
        
        public static string SONNTAG {
            get {
                return ResourceManager.GetString("SONNTAG", resourceCulture);
            }
        }
        
        public static string SORTIERUNG {
            get {
                return ResourceManager.GetString("SORTIERUNG", resourceCulture);
            }
        }
        
        public static string SOZIALVERS_NUMMER {
            get {
                return ResourceManager.GetString("SOZIALVERS_NUMMER", resourceCulture);
            }
        }
        
        public static string SPALTEN {
            get {
                return ResourceManager.GetString("SPALTEN", resourceCulture);
            }
        }
        
        public static string SPALTENAUSWAHL {
            get {
                return ResourceManager.GetString("SPALTENAUSWAHL", resourceCulture);
            }
        }
        
        public static string SPALTENEINSTELLUNGEN_KONNTEN_NICHT_GESPEICHERT_WERDEN_BENOETIGEN_SCHREIBRECHTE_AUF {
            get {
                return ResourceManager.GetString("SPALTENEINSTELLUNGEN_KONNTEN_NICHT_GESPEICHERT_WERDEN_BENOETIGEN_SCHREIBRECHTE_AUF", resourceCulture);
            }
        }
        
        public static string SPEDITEUR_BEARBEITEN {
            get {
                return ResourceManager.GetString("SPEDITEUR_BEARBEITEN", resourceCulture);
            }
        }
    }
}
