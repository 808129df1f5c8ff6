/*
 * Before a document is printed, this method loads the combit List & Label report engine (_ll) with
 * variables taken from the document in _newDocument. It adds them in this order: the document-type
 * flags, the chapter totals, the customer fields, the dunning fields for invoices, the VAT
 * breakdown, the subject split, the totals, discount and shipping, and finally the down payments.
 * Besides adding variables, it writes the fields _mahnungZuRechnung and _payments. Most variable
 * names are added on every branch, with empty strings or zeros where nothing applies. Values go in
 * as bools, strings or decimals, and free texts are marked as Markup or Script fields.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Dokumente;
using ll = combit.ListLabel20;
using WelleNex.DbModel.TableDescription;
using WelleNex.Credentials;

namespace WelleNex.Common
{
    using Settings = WelleNex.Einstellungen.Settings;

    /// <summary>
    /// Interaction logic for WizardView.xaml
    /// </summary>
    public partial class WizardView : UserControl
    {
        /// <summary>
        /// The parameters are not read. Everything comes from _newDocument, the settings singleton
        /// and the licence credential.
        /// </summary>
        private void DefineDokumentVariables(object sender, ll.DefineElementsEventArgs e)
        {
            //Adding Variables
            decimal summeZahlungen = 0;
            // Payment text and payment amount are gathered as parallel newline-separated lists,
            // one line per payment.
            string paymentTexts = "";
            string paymentValues = "";
            // Counts only chapters that have a name, so the printed numbers have no gaps.
            int chapter = 0;

            // These flags come from the document's runtime type. Mahnung, Sammelrechnung and
            // Schlussrechnung are always false here.
            _ll.Variables.Add("DokumentTyp.Angebot", _newDocument is DokumentAngebot);
            _ll.Variables.Add("DokumentTyp.Auftrag", _newDocument is DokumentAuftrag);
            _ll.Variables.Add("DokumentTyp.Bestellung", _newDocument is DokumentBestellung);
            _ll.Variables.Add("DokumentTyp.Gutschrift",_newDocument is DokumentGutschrift);
            _ll.Variables.Add("DokumentTyp.Lieferschein", _newDocument is DokumentLieferschein);
            _ll.Variables.Add("DokumentTyp.Mahnung", false);
            _ll.Variables.Add("DokumentTyp.Rechnung", _newDocument is DokumentRechnung);
            _ll.Variables.Add("DokumentTyp.Sammelrechnung", false);
            _ll.Variables.Add("DokumentTyp.Schlussrechnung", false);

            string chapterNames = "";
            string chapterAmounts = "";
            string chapterNumbers = "";
            // Each group pairs a chapter name (Key) with its computed totals (Value). Groups are
            // read in the order the calculation returns them.
            var chapters = DokumentRechner.BerechnungUeberGruppen(_newDocument);
            foreach(var chapterGroup in chapters)
            {
                //not output empty chapters
                if(!string.IsNullOrEmpty(chapterGroup.Key))
                {
                    // Groups named "", "A" and "B" give the numbers 1 and 2. The unnamed group is
                    // skipped before the count goes up.
                    chapter++;
                    // Name, number and amount lists are built side by side, so line n of each
                    // belongs to the same chapter.
                    chapterNames += chapterGroup.Key + "\n";
                    chapterNumbers += chapter + "\n";
                    // Whether gross or net totals are printed follows the document's IsBrutto
                    // setting.
                    decimal chapterAmount = _newDocument.IsBrutto ? chapterGroup.Value.SummeBrutto : chapterGroup.Value.SummeNetto;
                    // "N" formats with the current culture. Under de-DE, 1234.5 becomes "#
                    // 1.234,50 §".
                    chapterAmounts += "# " + chapterAmount.ToString("N") + " §\n";
                }
            }

            _ll.Variables.Add("Kapitel.Nummer", chapterNumbers);
            _ll.Variables.Add("Kapitel.Name", chapterNames);
            _ll.Variables.Add("Kapitel.Summe", chapterAmounts);

            // Address and salutation are passed as Markup fields, so the template renders their
            // formatting.
            _ll.Variables.Add("Kunde.Adresse", _newDocument.KundeAdresse, fieldType: ll.LlFieldType.Markup);
            _ll.Variables.Add("Kunde.Anrede", _newDocument.KundeAnrede, fieldType: ll.LlFieldType.Markup);
            _ll.Variables.Add("Kunde.Email", _newDocument.KundeEmail);
            // The fax comes from the customer first, then the distributor, and is empty if neither
            // is set.
            _ll.Variables.Add("Kunde.Fax", _newDocument.Customer != null ? _newDocument.Customer.Telefax : _newDocument.Distributor != null ? _newDocument.Distributor.Telefax : "");
            _ll.Variables.Add("Kunde.Firma", _newDocument.KundeName);
            _ll.Variables.Add("Kunde.Gruppe", _newDocument.Customer != null ? _newDocument.Customer.Gruppe : "");
            _ll.Variables.Add("Kunde.Homepage", _newDocument.Customer != null ? _newDocument.Customer.Homepage : "");
            _ll.Variables.Add("Kunde.Kommentar", _newDocument.Customer != null ? _newDocument.Customer.Kommentar : "");
            _ll.Variables.Add("Kunde.Kontaktperson", _newDocument.KontaktPerson);
            _ll.Variables.Add("Kunde.Land", _newDocument.KundeLand);
            _ll.Variables.Add("Kunde.Lieferadresse", string.IsNullOrWhiteSpace(_newDocument.LieferAdresse) ? string.Empty : _newDocument.LieferAdresse);
            _ll.Variables.Add("Kunde.Mobil", _newDocument.Customer != null ? _newDocument.Customer.TelefonMobil : "");
            // A number stored on the document wins. Only when it is empty is the linked customer's
            // number used.
            _ll.Variables.Add("Kunde.Nummer", string.IsNullOrEmpty(_newDocument.KundeNummer) ? 
                (_newDocument.Customer != null ? _newDocument.Customer.Nummer.ToString() : "") : _newDocument.KundeNummer);
            _ll.Variables.Add("Kunde.Ort", _newDocument.KundeOrt);
            _ll.Variables.Add("Kunde.Plz", _newDocument.KundePLZ);
            _ll.Variables.Add("Kunde.Steuernummer", _newDocument.Customer != null ? _newDocument.Customer.SteuerNr : "");
            _ll.Variables.Add("Kunde.Telefon", _newDocument.KundeTelefon);
            _ll.Variables.Add("Kunde.TelefonPrivat", _newDocument.Customer != null ? _newDocument.Customer.TelefonPrivat : "");
            _ll.Variables.Add("Kunde.Titel", _newDocument.KundeTitel ?? "");
            _ll.Variables.Add("Kunde.UID", _newDocument.UID);
            _ll.Variables.Add("Kunde.Zusatzfeld1", _newDocument.Customer != null ? _newDocument.Customer.Field1 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld2", _newDocument.Customer != null ? _newDocument.Customer.Field2 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld3", _newDocument.Customer != null ? _newDocument.Customer.Field3 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld4", _newDocument.Customer != null ? _newDocument.Customer.Field4 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld5", _newDocument.Customer != null ? _newDocument.Customer.Field5 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld6", _newDocument.Customer != null ? _newDocument.Customer.Field6 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld7", _newDocument.Customer != null ? _newDocument.Customer.Field7 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld8", _newDocument.Customer != null ? _newDocument.Customer.Field8 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld9", _newDocument.Customer != null ? _newDocument.Customer.Field9 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld10", _newDocument.Customer != null ? _newDocument.Customer.Field10 : "");
            // Dunning values are filled only for invoices. Every other document type gets empty
            // Mahnung fields below.
            if(_newDocument is DokumentRechnung)
            {
                // The dunning step is looked up by the invoice's MahnStatus level. With no step
                // for that level the result is null, and the fields stay empty.
                _mahnungZuRechnung = Settings.Instance.GetMahnSchrittByLevel(_newDocument.MahnStatus);
                if (_mahnungZuRechnung != null)
                {
                    _ll.Variables.Add("Mahnung.Betreff", _mahnungZuRechnung.Bezeichnung);
                    _ll.Variables.Add("Mahnung.Mahnspesen", _mahnungZuRechnung.Mahnspesen.ToString(CultureBindingHelper.CurrentCulture));
                    // With an open amount of 100, fees of 5 and interest of 1.50, the open claim
                    // is 106.50.
                    _ll.Variables.Add("Mahnung.OffeneForderung", (_newDocument.OffeneBetrag + _mahnungZuRechnung.Mahnspesen + _mahnungZuRechnung.Verzugszinsen).ToString(CultureBindingHelper.CurrentCulture)); //OffeneForderung = OffenerBetrag + Mahnspesen + Verzugszinsen
                    _ll.Variables.Add("Mahnung.OffenerBetrag", _newDocument.OffeneBetrag.ToString(CultureBindingHelper.CurrentCulture));
                    _ll.Variables.Add("Mahnung.Rechnungsbetrag", _newDocument.SummeBrutto.ToString(CultureBindingHelper.CurrentCulture));
                    // Datum is nullable, so a missing date prints as an empty string here, unlike
                    // the Datum variable further down.
                    _ll.Variables.Add("Mahnung.Rechnungsdatum", _newDocument.Datum.ToString());
                    // The received payments of the invoice, summed.
                    var eingaenge = ((DokumentRechnung)_newDocument).Payments;
                    // When Payments is null, the sum is 0.
                    _ll.Variables.Add("Mahnung.SummeEingaenge", (eingaenge != null ? eingaenge.Sum(p => p.Betrag) : 0).ToString(CultureBindingHelper.CurrentCulture));
                    _ll.Variables.Add("Mahnung.Verzugszinsen", _mahnungZuRechnung.Verzugszinsen.ToString(CultureBindingHelper.CurrentCulture));
                }
                else
                {
                    // These are the same names as in the filled branch, so the template finds each
                    // one whether or not a dunning step exists.
                    _ll.Variables.Add("Mahnung.Betreff", "");
                    _ll.Variables.Add("Mahnung.Mahnspesen", "");
                    _ll.Variables.Add("Mahnung.OffeneForderung", "");
                    _ll.Variables.Add("Mahnung.OffenerBetrag", "");
                    _ll.Variables.Add("Mahnung.Rechnungsbetrag", "");
                    _ll.Variables.Add("Mahnung.Rechnungsdatum", _newDocument.Datum.ToString());
                    _ll.Variables.Add("Mahnung.SummeEingaenge", "");
                    _ll.Variables.Add("Mahnung.Verzugszinsen", "");
                }
            }
            else
            {
                // Non-invoice documents still get the invoice date.
                _ll.Variables.Add("Mahnung.Betreff", "");
                _ll.Variables.Add("Mahnung.Mahnspesen", "");
                _ll.Variables.Add("Mahnung.OffeneForderung", "");
                _ll.Variables.Add("Mahnung.OffenerBetrag", "");
                _ll.Variables.Add("Mahnung.Rechnungsbetrag", "");
                _ll.Variables.Add("Mahnung.Rechnungsdatum", _newDocument.Datum.ToString());
                _ll.Variables.Add("Mahnung.SummeEingaenge", "");
                _ll.Variables.Add("Mahnung.Verzugszinsen", "");
            }
            //Dokumentsummen berechnen
            var summen = DokumentRechner.Berechnung(_newDocument);

            // MwSt Verteilung
            for(int i = 0; i <= 3; i++)
            {
                // The per-rate MwSt variables are filled only when more than one VAT rate occurs:
                // slot i (1 to 3) gets the i-th rate; slot 0 and the slots past the last rate stay
                // empty. With a single rate they all stay empty, and that rate is printed through
                // MwSt.Text further down instead.
                if(i >= 1 && i <= summen.Aufteilungen.Count && summen.Aufteilungen.Count > 1)
                {
                    // The guard keeps i - 1 inside the list. With rates 20 and 10, slots 1 and 2
                    // are filled, and slots 0 and 3 stay empty.
                    var aufteilung = summen.Aufteilungen[i - 1];
                    // When ZeigeSumme is off, the amounts are blanked but the variable names are
                    // still added.
                    _ll.Variables.Add("MwSt.NettoSumme" + i, !_newDocument.ZeigeSumme ? "" : aufteilung.NettoBetragGerundet.ToString("0.00"));
                    _ll.Variables.Add("MwSt.Wert" + i, !_newDocument.ZeigeSumme ? "" : aufteilung.MwStBetragGerundet.ToString("0.00"));

                    // A rate with a rounded net of 0 gets no text. Otherwise rate 20, net 100 and
                    // VAT 20 give "20% " + the VAT resource string + " auf 100 = 20.00". The net
                    // uses its default ToString, and only the VAT amount is fixed to two decimals.
                    if (aufteilung.NettoBetragGerundet != 0)
                        _ll.Variables.Add("MwSt.Text" + i, !_newDocument.ZeigeSumme ? "" :
                            aufteilung.MwStSatz.ToString("0.##") + "% " +
                            _Resources.Languages.Strings.VAT + " auf " + aufteilung.NettoBetragGerundet + " = " + aufteilung.MwStBetragGerundet.ToString("0.00")
                            );
                    else
                        _ll.Variables.Add("MwSt.Text" + i, "");
                }
                else
                {
                    // Slot 0 and the slots past the last rate are added empty.
                    _ll.Variables.Add("MwSt.NettoSumme" + i, "");
                    _ll.Variables.Add("MwSt.Wert" + i, "");
                    _ll.Variables.Add("MwSt.Text" + i, "");
                }
            }
            // With several rates, the header and the summary text come from the settings, and the
            // per-rate lines carry the detail.
            if (summen.Aufteilungen.Count > 1)
            {
                _ll.Variables.Add("MwSt.Kopfzeile", !_newDocument.ZeigeSumme ? "" : Settings.Instance.MwstProzentText);
                _ll.Variables.Add("MwSt.Text", !_newDocument.ZeigeSumme ? "" : Settings.Instance.MwstSummeText);
            }
            else
            {
                _ll.Variables.Add("MwSt.Kopfzeile", "");
                // With one rate, it prints as the number plus the settings' percent text, for
                // example "19" + MwstProzentText. An empty list gives 0.
                _ll.Variables.Add("MwSt.Text", !_newDocument.ZeigeSumme ? "" : summen.MwStList.FirstOrDefault().ToString("0.##") + Settings.Instance.MwstProzentText);
            }

            _ll.Variables.Add("MwSt.Summe", !_newDocument.ZeigeSumme ? "" : summen.SummeMwst.ToString("0.00"));
            _ll.Variables.Add("AbschlagText", _newDocument.ZuschlagName ?? "");
            // A surcharge of 0 prints nothing. Any other value, negative ones included, is
            // formatted.
            _ll.Variables.Add("AbschlagWert", summen.SummeZuschlag != 0 ? summen.SummeZuschlag.ToString("N") : "");
            // Unlike the totals, the open amount is printed even when ZeigeSumme is off.
            _ll.Variables.Add("AnzahlungOffen", _newDocument.OffeneBetrag.ToString("N"));
            _ll.Variables.Add("Bearbeiter", _newDocument.Bearbeiter ?? "", fieldType: ll.LlFieldType.Markup);
            _ll.Variables.Add("Betreff", _newDocument.Betreff.Value , fieldType: ll.LlFieldType.Markup);
            {
                // The subject is split at single spaces, and the last word is taken as the
                // document number. "Rechnung Nr 42" gives BetreffNummer "42" and BetreffText
                // "Rechnung Nr ": the words before the last, joined with spaces.
                string[] words = _newDocument.Betreff.Value.Split(' ');
                // A one-word or empty subject has no number part, so both variables stay empty.
                // Splitting "" yields a single empty word.
                if (words.Length > 1)
                {
                    // Double spaces yield empty words. These survive the join, so the spacing
                    // inside the text part is kept.
                    string text = string.Join(" ", words, 0, words.Length - 1);

                    // The trailing space is added so that BetreffText followed by BetreffNummer
                    // gives back the whole subject.
                    _ll.Variables.Add("BetreffText", text + " ", fieldType: ll.LlFieldType.Markup); //Buchungsbeleg Text
                    _ll.Variables.Add("BetreffNummer", words.Last(), fieldType: ll.LlFieldType.Markup); //Buchungsbeleg Dokumentnummer
                }
                else
                {
                    _ll.Variables.Add("BetreffNummer","", fieldType: ll.LlFieldType.Markup);
                    _ll.Variables.Add("BetreffText","", fieldType: ll.LlFieldType.Markup);
                }
            }

            // Gross and net sums, and their labels, are blanked when ZeigeSumme is off.
            _ll.Variables.Add("BruttoSumme", _newDocument.ZeigeSumme ? _newDocument.SummeBrutto.ToString("N") : "");
            _ll.Variables.Add("BruttoText", _newDocument.ZeigeSumme ? Settings.Instance.Bruttotext : "", fieldType: ll.LlFieldType.Markup);
            // A document without a date prints today's date.
            _ll.Variables.Add("Datum", _newDocument.Datum.HasValue ? _newDocument.Datum.Value.ToString("dd.MM.yyyy") : DateTime.Today.ToString("dd.MM.yyyy"));
            // Document number and document type are always empty at this point.
            _ll.Variables.Add("DokumentNummer", "", fieldType: ll.LlFieldType.Markup);
            _ll.Variables.Add("DokumentTyp", "", fieldType: ll.LlFieldType.Markup);
            // _printCopySubject carries the copy marking passed to the template.
            _ll.Variables.Add("DruckKopie", _printCopySubject, fieldType: ll.LlFieldType.Markup);
            // Free texts are passed as Script fields rather than Markup.
            _ll.Variables.Add("ExtraText", _newDocument.ExtraText, fieldType: ll.LlFieldType.Script);
            _ll.Variables.Add("ExtraTextTitel", Settings.Instance.Extrafeld, fieldType: ll.LlFieldType.Markup);
            // When ZeigeFaelligkeit is set, FaelligkeitsDatum must have a value, because .Value is
            // read.
            _ll.Variables.Add("FaelligkeitsDatum", _newDocument.ZeigeFaelligkeit ? _newDocument.FaelligkeitsDatum.Value.ToString("dd.MM.yyyy") : "");
            _ll.Variables.Add("ZeigeFaelligkeit", _newDocument.ZeigeFaelligkeit);
            // The small-business setting goes in as a typed Bool field.
            _ll.Variables.Add("IstKleinstunternehmer", Settings.Instance.Kleinstunternehmer, fieldType: ll.LlFieldType.Bool);
            _ll.Variables.Add("KundennummerLieferant", _newDocument.Distributor != null ? _newDocument.Distributor.MeineKundennummer : "", fieldType: ll.LlFieldType.Markup);
            _ll.Variables.Add("Leistungszeitraum", _newDocument.Leistungszeitraum, fieldType: ll.LlFieldType.Markup);
            _ll.Variables.Add("NettoSumme", _newDocument.ZeigeSumme ? _newDocument.SummeNetto.ToString("N") : "");
                
            _ll.Variables.Add("NettoText", _newDocument.ZeigeSumme ? Settings.Instance.Nettotext : "", fieldType: ll.LlFieldType.Markup);

            //Rabatt
            {
                // RabattKopfzeile gets the RABATT resource string when any position has a
                // SummeRabatt above 0. Otherwise it is added empty once the loop finds none.
                int rabattCount = 0;
                foreach(var pos in _newDocument.Positionen)
                     if(pos.SummeRabatt > 0)
                     {
                         _ll.Variables.Add("RabattKopfzeile", _Resources.Languages.Strings.RABATT);
                         rabattCount++;
                     }
                if(rabattCount == 0)
                    _ll.Variables.Add("RabattKopfzeile", "");
            }
            _ll.Variables.Add("RabattText", _newDocument.RabattName ?? "", fieldType: ll.LlFieldType.Markup);
            // A discount of 0 or less leaves the value empty.
            _ll.Variables.Add("RabattWert", summen.SummeRabatt > 0 ? summen.SummeRabatt.ToString("N") : "");
            _ll.Variables.Add("Referenz", string.IsNullOrEmpty(_newDocument.ReferenzText) ? "" : _newDocument.ReferenzText);
            _ll.Variables.Add("Schlusstext", _newDocument.Schlusstext, fieldType: ll.LlFieldType.Script);
            // Skonto is an add-on package. It is active during a running trial, or when the
            // licence lists it (see InitialisiereZusatzpakete). Without it, both the text and the
            // flag are off.
            _ll.Variables.Add("Skonto", CredentialManager.Credential.Skonto.Aktiv ? _newDocument.SkontoText : "");
            _ll.Variables.Add("UseSkonto", CredentialManager.Credential.Skonto.Aktiv);

            _ll.Variables.Add("VersandkostenText", _newDocument.VersandkostenName);
            // Shipping costs print only when positive.
            _ll.Variables.Add("VersandkostenWert", summen.SummeVersandkosten > 0 ? summen.SummeVersandkosten.ToString("N") : "");
            
            
            _ll.Variables.Add("Vortext", _newDocument.Vortext, fieldType: ll.LlFieldType.Script);
            // The document's currency code wins. Without one, the default currency from the
            // settings is used.
            _ll.Variables.Add("Waehrung", _newDocument.CurCode ?? Settings.Instance.Waehrung);
            _ll.Variables.Add("Zahlungsbedingungen", _newDocument.ZahlungsBedingungen, fieldType: ll.LlFieldType.Script);
            _ll.Variables.Add("ZeigeLogo", _newDocument.ZeigeLogo);
            _ll.Variables.Add("ZeigeSumme", _newDocument.ZeigeSumme);
            _ll.Variables.Add("ZusatzVorlage", _newDocument.Template ?? "", fieldType: ll.LlFieldType.Markup);
            // The signed-in Windows user name is added.
            _ll.Variables.Add("Username", Environment.UserName);


            //Anzahlung
            _payments = _newDocument is DokumentRechnung ? ((DokumentRechnung)_newDocument).Payments : null;
            // _payments is null for every non-invoice, and for an invoice whose Payments list is
            // null.
            if (_payments != null)
            {
                if (_payments.Any())
                {
                    // Each payment adds one line to the text list and one to the amount list, so
                    // the two lists stay aligned.
                    foreach (var payment in _payments)
                    {
                        // Every payment must carry a date. Date and remark go into one text line,
                        // and the amount, in the document's currency as in Waehrung, goes into the
                        // same line of AnzahlungWert.
                        paymentTexts += payment.Datum.Value.ToString("dd.MM.yyyy") + " " + payment.Bemerkungen + "\n";
                        // Each amount line is currency, a space and the formatted amount, for
                        // example "EUR 1.234,50" under de-DE.
                        paymentValues +=
                            (_newDocument.CurCode ?? Settings.Instance.Waehrung) + " " + payment.Betrag.ToString("N") + "\n";
                        // The sum goes in as a decimal, unlike Mahnung.SummeEingaenge, which is a
                        // formatted string.
                        summeZahlungen += payment.Betrag;
                    }
                    // Both lists are Markup fields with one line per payment.
                    _ll.Variables.Add("AnzahlungText", paymentTexts, fieldType: ll.LlFieldType.Markup);
                    _ll.Variables.Add("AnzahlungWert", paymentValues, fieldType: ll.LlFieldType.Markup);
                    _ll.Variables.Add("AnzahlungSummeEingaenge", summeZahlungen);
                }
                else
                {
                    // An empty payment list gives the same values as no list at all.
                    _ll.Variables.Add("AnzahlungText", "");
                    _ll.Variables.Add("AnzahlungWert", "");
                    _ll.Variables.Add("AnzahlungSummeEingaenge", 0);
                }
            }
            else
            {
                _ll.Variables.Add("AnzahlungText", "");
                _ll.Variables.Add("AnzahlungWert", "");
                _ll.Variables.Add("AnzahlungSummeEingaenge", 0);
            }
        }
    }
}
