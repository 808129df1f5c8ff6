-- Leere Datenbank von WelleNex 2015 (Version 26). Die Tabellen und Spalten folgen den
-- TableDescription-Klassen und dem SQL im Programm. Der Build legt daraus
-- bin/database/main_leer.mdb an (eine .mdb ist hier eine SQLite-Datei, siehe stubs/Jet).

CREATE TABLE Setting (ID INTEGER PRIMARY KEY, Section TEXT, [Key] TEXT, Val TEXT);
INSERT INTO Setting (Section, [Key], Val) VALUES ('Database', 'Version', '26'),
    ('Document', 'InvoiceSubject', 'RE-'), ('Document', 'StartInvoiceNr', '1000'),
    ('Document', 'CollectiveInvoiceSubject', 'SR-'), ('Document', 'FinalInvoiceSubject', 'SL-'),
    ('Document', 'CreditNoteSubject', 'GU-'), ('Document', 'StartCreditNoteNr', '1000'),
    ('Document', 'DeliveryNoteSubject', 'LS-'), ('Document', 'StartDeliveryNoteNr', '1000'),
    ('Document', 'PurchaseOrderSubject', 'BE-'), ('Document', 'StartPurchaseOrderNr', '1000'),
    ('Document', 'OrderSubject', 'AB-'), ('Document', 'StartOrderNr', '1000'),
    ('Document', 'OfferSubject', 'AN-'), ('Document', 'StartOfferNr', '1000'),
    ('Document', 'Logo', 'True'), ('Document', 'GrossPrices', '0'), ('Document', 'Currency', 'EUR'),
    ('Document', 'ShowDueDate', 'True'), ('Document', 'DueDays', '14'),
    ('Document', 'NetText', 'Netto'), ('Document', 'VatText', 'MwSt.'), ('Document', 'GrossText', 'Brutto'),
    ('Document', 'Vat1', '19'), ('Document', 'Vat2', '7'), ('Rtf', 'FontSize', '10'),
    ('Document', 'Standardvorlage', 'Druckvorlage13.lst');

CREATE TABLE Customer (ID INTEGER PRIMARY KEY, Nummer TEXT, Gruppe TEXT, IsPrivat BOOLEAN, Vorname TEXT, Nachname TEXT, Firma TEXT, Status INTEGER, Zahlungsziel INTEGER,
    Telefax TEXT, TelefonMobil TEXT, TelefonPrivat TEXT, Homepage TEXT, Kommentar TEXT, SteuerNr TEXT, MeineLieferantenNummer TEXT,
    Field1 TEXT, Field2 TEXT, Field3 TEXT, Field4 TEXT, Field5 TEXT, Field6 TEXT, Field7 TEXT, Field8 TEXT, Field9 TEXT, Field10 TEXT);
CREATE TABLE Distributor (ID INTEGER PRIMARY KEY, Nummer TEXT, Name TEXT, Status INTEGER, Telefax TEXT, MeineKundennummer TEXT);
CREATE TABLE Carrier (ID INTEGER PRIMARY KEY, Nummer TEXT, Status INTEGER);
CREATE TABLE Ansprechpartner (ID INTEGER PRIMARY KEY, ID_Carrier INTEGER);
CREATE TABLE Product (ID INTEGER PRIMARY KEY, CodeNr TEXT, Name TEXT, Category TEXT, PurchasePrice DECIMAL(24,6),
    StockTot DECIMAL(24,6), UseStock BOOLEAN, BarCodeNr TEXT, ShortComment TEXT, Field1 TEXT, Field2 TEXT, Field3 TEXT, Field4 TEXT,
    Field5 TEXT);
CREATE TABLE Eingangsrechnung (ID INTEGER PRIMARY KEY, Buchungsnummer TEXT, Rechnungsnummer TEXT, Rechnungssteller TEXT,
    Datum DATETIME, Betrag DECIMAL(24,6), ID_EingangsrechnungRechnungsart INTEGER, ID_Customer INTEGER, ID_Distributor INTEGER,
    ID_Carrier INTEGER);
CREATE TABLE EingangsrechnungRechnungsart (ID INTEGER PRIMARY KEY, Name TEXT, Geldverkehr INTEGER);
CREATE TABLE EingangsrechnungZahlung (ID INTEGER PRIMARY KEY, ID_Eingangsrechnung INTEGER, Datum DATETIME, Konto TEXT,
    Betrag DECIMAL(24,6));

CREATE TABLE KassenbuchKasse (ID INTEGER PRIMARY KEY, Name TEXT, ResetStyle INTEGER, Anfangssaldo DECIMAL(24,6),
    NaechsteNummer INTEGER, NaechsteNummerTimeStamp DATETIME);

CREATE TABLE PayReminderLog (ID INTEGER PRIMARY KEY, ID_DokumentRechnung INTEGER, Datum DATETIME, Mahnstufe INTEGER,
    Mahnspesen DECIMAL(24,6), Verzugszinsen DECIMAL(24,6));
CREATE TABLE PayReminderLogPayment (ID INTEGER PRIMARY KEY, ID_DokumentRechnung INTEGER, Datum DATETIME, Betrag DECIMAL(24,6));

CREATE TABLE DokumentRechnung (ID INTEGER PRIMARY KEY, Betreff TEXT, Datum DATETIME, Status INTEGER, MahnStatus INTEGER,
    ID_Customer INTEGER, KundeNummer TEXT, KundeAnrede TEXT, KundeTitel TEXT, KundeName TEXT, KundeAdresse TEXT, KundePLZ TEXT,
    KundeOrt TEXT, KundeLand TEXT, KundeEmail TEXT, KundeTelefon TEXT, KontaktPerson TEXT, UID TEXT, LieferAdresse TEXT,
    ReferenzText TEXT, Leistungszeitraum TEXT, Bearbeiter TEXT, CurCode TEXT, TemplateDatei TEXT, Template TEXT, SkontoText TEXT,
    IsBrutto BOOLEAN, ZeigeLogo BOOLEAN, ZeigeSumme BOOLEAN, ZeigeFaelligkeit BOOLEAN, NotUseMwst BOOLEAN, WiederholungStatus BOOLEAN,
    SummeNetto DECIMAL(24,6), SummeBrutto DECIMAL(24,6), SummeNettoOhneVersand DECIMAL(24,6), OffeneBetrag DECIMAL(24,6),
    VersandkostenName TEXT, VersandkostenNetto DECIMAL(24,6), VersandkostenMwStProzent DECIMAL(24,6),
    ZuschlagName TEXT, ZuschlagNetto DECIMAL(24,6), ZuschlagProzent DECIMAL(24,6), ZuschlagMwStProzent DECIMAL(24,6),
    RabattName TEXT, RabattNetto DECIMAL(24,6), RabattProzent DECIMAL(24,6), RabattMwStProzent DECIMAL(24,6),
    FaelligkeitsDatum DATETIME, NextMahnDatum DATETIME, Wiederholung DATETIME);
CREATE TABLE DokumentRechnungPosition (ID INTEGER PRIMARY KEY, ID_DokumentRechnung INTEGER, ID_Product INTEGER, PosIndex INTEGER,
    PosNummer TEXT, HauptGruppe TEXT, SubGruppe TEXT, Artikelname TEXT, Artikelnummer TEXT, Einheit TEXT, Beschreibung TEXT,
    Menge DECIMAL(24,6), EinzelpreisNetto DECIMAL(24,6), RabattProzent DECIMAL(24,6), MwStProzent DECIMAL(24,6),
    IsAlternativposition BOOLEAN);
CREATE TABLE DokumentGutschrift (ID INTEGER PRIMARY KEY, Betreff TEXT, Datum DATETIME, Status INTEGER, MahnStatus INTEGER,
    ID_Customer INTEGER, KundeNummer TEXT, KundeAnrede TEXT, KundeTitel TEXT, KundeName TEXT, KundeAdresse TEXT, KundePLZ TEXT,
    KundeOrt TEXT, KundeLand TEXT, KundeEmail TEXT, KundeTelefon TEXT, KontaktPerson TEXT, UID TEXT, LieferAdresse TEXT,
    ReferenzText TEXT, Leistungszeitraum TEXT, Bearbeiter TEXT, CurCode TEXT, TemplateDatei TEXT, Template TEXT, SkontoText TEXT,
    IsBrutto BOOLEAN, ZeigeLogo BOOLEAN, ZeigeSumme BOOLEAN, ZeigeFaelligkeit BOOLEAN, NotUseMwst BOOLEAN, WiederholungStatus BOOLEAN,
    SummeNetto DECIMAL(24,6), SummeBrutto DECIMAL(24,6), SummeNettoOhneVersand DECIMAL(24,6), OffeneBetrag DECIMAL(24,6),
    VersandkostenName TEXT, VersandkostenNetto DECIMAL(24,6), VersandkostenMwStProzent DECIMAL(24,6),
    ZuschlagName TEXT, ZuschlagNetto DECIMAL(24,6), ZuschlagProzent DECIMAL(24,6), ZuschlagMwStProzent DECIMAL(24,6),
    RabattName TEXT, RabattNetto DECIMAL(24,6), RabattProzent DECIMAL(24,6), RabattMwStProzent DECIMAL(24,6),
    FaelligkeitsDatum DATETIME, NextMahnDatum DATETIME, Wiederholung DATETIME);
CREATE TABLE DokumentGutschriftPosition (ID INTEGER PRIMARY KEY, ID_DokumentGutschrift INTEGER, ID_Product INTEGER, PosIndex INTEGER,
    PosNummer TEXT, HauptGruppe TEXT, SubGruppe TEXT, Artikelname TEXT, Artikelnummer TEXT, Einheit TEXT, Beschreibung TEXT,
    Menge DECIMAL(24,6), EinzelpreisNetto DECIMAL(24,6), RabattProzent DECIMAL(24,6), MwStProzent DECIMAL(24,6),
    IsAlternativposition BOOLEAN);
CREATE TABLE DokumentLieferschein (ID INTEGER PRIMARY KEY, Betreff TEXT, Datum DATETIME, Status INTEGER, MahnStatus INTEGER,
    ID_Customer INTEGER, KundeNummer TEXT, KundeAnrede TEXT, KundeTitel TEXT, KundeName TEXT, KundeAdresse TEXT, KundePLZ TEXT,
    KundeOrt TEXT, KundeLand TEXT, KundeEmail TEXT, KundeTelefon TEXT, KontaktPerson TEXT, UID TEXT, LieferAdresse TEXT,
    ReferenzText TEXT, Leistungszeitraum TEXT, Bearbeiter TEXT, CurCode TEXT, TemplateDatei TEXT, Template TEXT, SkontoText TEXT,
    IsBrutto BOOLEAN, ZeigeLogo BOOLEAN, ZeigeSumme BOOLEAN, ZeigeFaelligkeit BOOLEAN, NotUseMwst BOOLEAN, WiederholungStatus BOOLEAN,
    SummeNetto DECIMAL(24,6), SummeBrutto DECIMAL(24,6), SummeNettoOhneVersand DECIMAL(24,6), OffeneBetrag DECIMAL(24,6),
    VersandkostenName TEXT, VersandkostenNetto DECIMAL(24,6), VersandkostenMwStProzent DECIMAL(24,6),
    ZuschlagName TEXT, ZuschlagNetto DECIMAL(24,6), ZuschlagProzent DECIMAL(24,6), ZuschlagMwStProzent DECIMAL(24,6),
    RabattName TEXT, RabattNetto DECIMAL(24,6), RabattProzent DECIMAL(24,6), RabattMwStProzent DECIMAL(24,6),
    FaelligkeitsDatum DATETIME, NextMahnDatum DATETIME, Wiederholung DATETIME);
CREATE TABLE DokumentLieferscheinPosition (ID INTEGER PRIMARY KEY, ID_DokumentLieferschein INTEGER, ID_Product INTEGER, PosIndex INTEGER,
    PosNummer TEXT, HauptGruppe TEXT, SubGruppe TEXT, Artikelname TEXT, Artikelnummer TEXT, Einheit TEXT, Beschreibung TEXT,
    Menge DECIMAL(24,6), EinzelpreisNetto DECIMAL(24,6), RabattProzent DECIMAL(24,6), MwStProzent DECIMAL(24,6),
    IsAlternativposition BOOLEAN);
CREATE TABLE DokumentBestellung (ID INTEGER PRIMARY KEY, Betreff TEXT, Datum DATETIME, Status INTEGER, MahnStatus INTEGER,
    ID_Customer INTEGER, KundeNummer TEXT, KundeAnrede TEXT, KundeTitel TEXT, KundeName TEXT, KundeAdresse TEXT, KundePLZ TEXT,
    KundeOrt TEXT, KundeLand TEXT, KundeEmail TEXT, KundeTelefon TEXT, KontaktPerson TEXT, UID TEXT, LieferAdresse TEXT,
    ReferenzText TEXT, Leistungszeitraum TEXT, Bearbeiter TEXT, CurCode TEXT, TemplateDatei TEXT, Template TEXT, SkontoText TEXT,
    IsBrutto BOOLEAN, ZeigeLogo BOOLEAN, ZeigeSumme BOOLEAN, ZeigeFaelligkeit BOOLEAN, NotUseMwst BOOLEAN, WiederholungStatus BOOLEAN,
    SummeNetto DECIMAL(24,6), SummeBrutto DECIMAL(24,6), SummeNettoOhneVersand DECIMAL(24,6), OffeneBetrag DECIMAL(24,6),
    VersandkostenName TEXT, VersandkostenNetto DECIMAL(24,6), VersandkostenMwStProzent DECIMAL(24,6),
    ZuschlagName TEXT, ZuschlagNetto DECIMAL(24,6), ZuschlagProzent DECIMAL(24,6), ZuschlagMwStProzent DECIMAL(24,6),
    RabattName TEXT, RabattNetto DECIMAL(24,6), RabattProzent DECIMAL(24,6), RabattMwStProzent DECIMAL(24,6),
    FaelligkeitsDatum DATETIME, NextMahnDatum DATETIME, Wiederholung DATETIME);
CREATE TABLE DokumentBestellungPosition (ID INTEGER PRIMARY KEY, ID_DokumentBestellung INTEGER, ID_Product INTEGER, PosIndex INTEGER,
    PosNummer TEXT, HauptGruppe TEXT, SubGruppe TEXT, Artikelname TEXT, Artikelnummer TEXT, Einheit TEXT, Beschreibung TEXT,
    Menge DECIMAL(24,6), EinzelpreisNetto DECIMAL(24,6), RabattProzent DECIMAL(24,6), MwStProzent DECIMAL(24,6),
    IsAlternativposition BOOLEAN);
CREATE TABLE DokumentAuftrag (ID INTEGER PRIMARY KEY, Betreff TEXT, Datum DATETIME, Status INTEGER, MahnStatus INTEGER,
    ID_Customer INTEGER, KundeNummer TEXT, KundeAnrede TEXT, KundeTitel TEXT, KundeName TEXT, KundeAdresse TEXT, KundePLZ TEXT,
    KundeOrt TEXT, KundeLand TEXT, KundeEmail TEXT, KundeTelefon TEXT, KontaktPerson TEXT, UID TEXT, LieferAdresse TEXT,
    ReferenzText TEXT, Leistungszeitraum TEXT, Bearbeiter TEXT, CurCode TEXT, TemplateDatei TEXT, Template TEXT, SkontoText TEXT,
    IsBrutto BOOLEAN, ZeigeLogo BOOLEAN, ZeigeSumme BOOLEAN, ZeigeFaelligkeit BOOLEAN, NotUseMwst BOOLEAN, WiederholungStatus BOOLEAN,
    SummeNetto DECIMAL(24,6), SummeBrutto DECIMAL(24,6), SummeNettoOhneVersand DECIMAL(24,6), OffeneBetrag DECIMAL(24,6),
    VersandkostenName TEXT, VersandkostenNetto DECIMAL(24,6), VersandkostenMwStProzent DECIMAL(24,6),
    ZuschlagName TEXT, ZuschlagNetto DECIMAL(24,6), ZuschlagProzent DECIMAL(24,6), ZuschlagMwStProzent DECIMAL(24,6),
    RabattName TEXT, RabattNetto DECIMAL(24,6), RabattProzent DECIMAL(24,6), RabattMwStProzent DECIMAL(24,6),
    FaelligkeitsDatum DATETIME, NextMahnDatum DATETIME, Wiederholung DATETIME);
CREATE TABLE DokumentAuftragPosition (ID INTEGER PRIMARY KEY, ID_DokumentAuftrag INTEGER, ID_Product INTEGER, PosIndex INTEGER,
    PosNummer TEXT, HauptGruppe TEXT, SubGruppe TEXT, Artikelname TEXT, Artikelnummer TEXT, Einheit TEXT, Beschreibung TEXT,
    Menge DECIMAL(24,6), EinzelpreisNetto DECIMAL(24,6), RabattProzent DECIMAL(24,6), MwStProzent DECIMAL(24,6),
    IsAlternativposition BOOLEAN);
CREATE TABLE DokumentAngebot (ID INTEGER PRIMARY KEY, Betreff TEXT, Datum DATETIME, Status INTEGER, MahnStatus INTEGER,
    ID_Customer INTEGER, KundeNummer TEXT, KundeAnrede TEXT, KundeTitel TEXT, KundeName TEXT, KundeAdresse TEXT, KundePLZ TEXT,
    KundeOrt TEXT, KundeLand TEXT, KundeEmail TEXT, KundeTelefon TEXT, KontaktPerson TEXT, UID TEXT, LieferAdresse TEXT,
    ReferenzText TEXT, Leistungszeitraum TEXT, Bearbeiter TEXT, CurCode TEXT, TemplateDatei TEXT, Template TEXT, SkontoText TEXT,
    IsBrutto BOOLEAN, ZeigeLogo BOOLEAN, ZeigeSumme BOOLEAN, ZeigeFaelligkeit BOOLEAN, NotUseMwst BOOLEAN, WiederholungStatus BOOLEAN,
    SummeNetto DECIMAL(24,6), SummeBrutto DECIMAL(24,6), SummeNettoOhneVersand DECIMAL(24,6), OffeneBetrag DECIMAL(24,6),
    VersandkostenName TEXT, VersandkostenNetto DECIMAL(24,6), VersandkostenMwStProzent DECIMAL(24,6),
    ZuschlagName TEXT, ZuschlagNetto DECIMAL(24,6), ZuschlagProzent DECIMAL(24,6), ZuschlagMwStProzent DECIMAL(24,6),
    RabattName TEXT, RabattNetto DECIMAL(24,6), RabattProzent DECIMAL(24,6), RabattMwStProzent DECIMAL(24,6),
    FaelligkeitsDatum DATETIME, NextMahnDatum DATETIME, Wiederholung DATETIME);
CREATE TABLE DokumentAngebotPosition (ID INTEGER PRIMARY KEY, ID_DokumentAngebot INTEGER, ID_Product INTEGER, PosIndex INTEGER,
    PosNummer TEXT, HauptGruppe TEXT, SubGruppe TEXT, Artikelname TEXT, Artikelnummer TEXT, Einheit TEXT, Beschreibung TEXT,
    Menge DECIMAL(24,6), EinzelpreisNetto DECIMAL(24,6), RabattProzent DECIMAL(24,6), MwStProzent DECIMAL(24,6),
    IsAlternativposition BOOLEAN);
-- Vortext, Extratext, Zahlungsbedingungen und Schlusstext eines Dokuments (Dokument = Tabelle)
CREATE TABLE DokumentText (ID INTEGER PRIMARY KEY, Dokument TEXT, ID_Dokument INTEGER, Vortext TEXT, ExtraText TEXT,
    ZahlungsBedingungen TEXT, Schlusstext TEXT);
CREATE TABLE DokumentRechnungWiederholung (ID INTEGER PRIMARY KEY, ID_DokumentRechnung INTEGER, Zeit TEXT, Abstand INTEGER);
CREATE TABLE StandardText (ID INTEGER PRIMARY KEY, Dokument TEXT, Typ INTEGER, Standard BOOLEAN, Value TEXT);
CREATE TABLE ActionLog (ID INTEGER PRIMARY KEY, Task INTEGER, Datum DATETIME, Benutzer TEXT,
    Source_ID_DokumentAngebot INTEGER, Source_ID_DokumentAuftrag INTEGER, Source_ID_DokumentBestellung INTEGER,
    Source_ID_DokumentGutschrift INTEGER, Source_ID_DokumentLieferschein INTEGER, Source_ID_DokumentRechnung INTEGER,
    Target_ID_DokumentAngebot INTEGER, Target_ID_DokumentAuftrag INTEGER, Target_ID_DokumentBestellung INTEGER,
    Target_ID_DokumentGutschrift INTEGER, Target_ID_DokumentLieferschein INTEGER, Target_ID_DokumentRechnung INTEGER);
CREATE TABLE DatensatzInformation (ID INTEGER PRIMARY KEY, ID_Carrier INTEGER, ID_Customer INTEGER, ID_Distributor INTEGER,
    ID_DokumentAngebot INTEGER, ID_DokumentAuftrag INTEGER, ID_DokumentBestellung INTEGER, ID_DokumentGutschrift INTEGER,
    ID_DokumentLieferschein INTEGER, ID_DokumentRechnung INTEGER);
CREATE TABLE FibuUebertragung (ID INTEGER PRIMARY KEY, ID_DokumentRechnung INTEGER, ID_DokumentGutschrift INTEGER, IstUebertragen BOOLEAN);
CREATE TABLE ProductMovement (ID INTEGER PRIMARY KEY, ID_Product INTEGER, ID_DokumentRechnung INTEGER, ID_DokumentLieferschein INTEGER,
    ID_DokumentGutschrift INTEGER, ID_DokumentBestellung INTEGER, Incoming BOOLEAN, Quantity DECIMAL(24,6));
CREATE TABLE Payment (ID INTEGER PRIMARY KEY, ID_DokumentRechnung INTEGER, ID_KassenbuchEintrag INTEGER, Datum DATETIME,
    Betrag DECIMAL(24,6), Skonto DECIMAL(24,6), MahnspesenVerzugszinsen DECIMAL(24,6), Bemerkungen TEXT, Buchhaltungskonto TEXT);
CREATE TABLE ProductPrice (ID INTEGER PRIMARY KEY, ID_Product INTEGER, ID_Customer INTEGER, ID_Distributor INTEGER, Preis DECIMAL(24,6));
CREATE TABLE KassenbuchEintrag (ID INTEGER PRIMARY KEY, ID_KassenbuchKasse INTEGER, Datum DATETIME, Nummer INTEGER,
    Betrag DECIMAL(24,6), MwStProzent DECIMAL(24,6), Text TEXT);
CREATE TABLE SkontoStufe (ID INTEGER PRIMARY KEY, ID_Customer INTEGER, ID_DokumentRechnung INTEGER, Stufe INTEGER,
    Prozent DECIMAL(24,6), Tage INTEGER, Aktiv BOOLEAN);
CREATE TABLE Provision (ID INTEGER PRIMARY KEY, ID_DokumentRechnung INTEGER, ID_DokumentRechnungPosition INTEGER, ID_Employee INTEGER,
    Prozent DECIMAL(24,6), Provisionsbetrag DECIMAL(24,6), Verrechnungsdatum DATETIME, ProvisionTyp INTEGER);
CREATE TABLE Employee (ID INTEGER PRIMARY KEY, Nachname TEXT);
CREATE TABLE List (ID INTEGER PRIMARY KEY, Section TEXT, Val TEXT, Buchhaltungskonto TEXT);
