/*
 * Computes, stores and checks running cash book entry numbers for each cash register, restarting
 * the sequence at 1 when the register's reset style (yearly or monthly) shows the stored timestamp
 * lies in an earlier period. GetNextNumber reads the stored next number, first resetting it
 * through SetNextNumber when needed. SetNextNumber writes the number and the current time and
 * saves the register through the data layer. The conflict checks search all loaded entries for one
 * with the same number in the same register and period.
 */
using WelleNex.DbModel;
using WelleNex.DbModel.StaticLinklists;
using WelleNex.DbModel.TableDescription;
using WelleNex.Kassabuch;
using WelleNex._Resources.Languages;
using System;
using System.Linq;

namespace WelleNex.Apps.Cashbook {
    public static class GetNextCashbookNumber {
        public static bool NeuesSystem { get; set; }

        /// <summary>
        /// Returns true when a loaded entry of the same register has the same number in the same
        /// year (yearly reset), or in the same year and month (monthly reset). Any other reset
        /// style, or a missing date, yields false.
        /// </summary>
        public static bool HasKassenbuchEintragConflictingNumbers(KassenbuchEintrag kbEintrag) {
            if (ResetStyle.ResetStyleItemSource[kbEintrag.KassenbuchKasse.ResetStyle] == Strings.JAEHRLICH) {
                return (from eintrag in StaticTables.KassenbuchEintraege.Collection
                        where eintrag != null && kbEintrag.Datum != null && eintrag.Datum != null && eintrag.Nummer == kbEintrag.Nummer &&
                            eintrag.ID_KassenbuchKasse == kbEintrag.ID_KassenbuchKasse && eintrag.Datum.Value.Year == kbEintrag.Datum.Value.Year
                        select eintrag).Any();
            }

            if (ResetStyle.ResetStyleItemSource[kbEintrag.KassenbuchKasse.ResetStyle] == Strings.MONATLICH) {
                return (from eintrag in StaticTables.KassenbuchEintraege.Collection
                        where eintrag != null && kbEintrag.Datum != null && eintrag.Datum != null && eintrag.Nummer == kbEintrag.Nummer &&
                             eintrag.ID_KassenbuchKasse == kbEintrag.ID_KassenbuchKasse && eintrag.Datum.Value.Year == kbEintrag.Datum.Value.Year && eintrag.Datum.Value.Month == kbEintrag.Datum.Value.Month
                        select eintrag).Any();
            }

            return false;
        }

        /// <summary>
        /// Same check for the helper class: the register is matched by IdKassenbuch, while the
        /// reset style is read from Kassenbuchkasse.
        /// </summary>
        public static bool HasKassenbuchEintragConflictingNumbers(KassenbuchEintragHilfsklasse kbEintrag) {
            if (ResetStyle.ResetStyleItemSource[kbEintrag.Kassenbuchkasse.ResetStyle] == Strings.JAEHRLICH) {
                return (from eintrag in StaticTables.KassenbuchEintraege.Collection
                        where eintrag != null && kbEintrag.Datum != null && eintrag.Datum != null && eintrag.Nummer == kbEintrag.Nummer &&
                            eintrag.ID_KassenbuchKasse == kbEintrag.IdKassenbuch && eintrag.Datum.Value.Year == kbEintrag.Datum.Value.Year
                        select eintrag).Any();
            }

            if (ResetStyle.ResetStyleItemSource[kbEintrag.Kassenbuchkasse.ResetStyle] == Strings.MONATLICH) {
                return (from eintrag in StaticTables.KassenbuchEintraege.Collection
                        where eintrag != null && kbEintrag.Datum != null && eintrag.Datum != null && eintrag.Nummer == kbEintrag.Nummer &&
                             eintrag.ID_KassenbuchKasse == kbEintrag.IdKassenbuch && eintrag.Datum.Value.Year == kbEintrag.Datum.Value.Year && eintrag.Datum.Value.Month == kbEintrag.Datum.Value.Month
                        select eintrag).Any();
            }

            return false;
        }

        public static int GetNextNumber(KassenbuchKasse kassenbuchkasse) {
            // A register with no timestamp has never been numbered, so it starts at 1 and that
            // value is saved.
            if (kassenbuchkasse.NaechsteNummerTimeStamp == null) {
                ResetKassenbuchNn(kassenbuchkasse);
            }
            else {
                if (ResetStyle.ResetStyleItemSource[kassenbuchkasse.ResetStyle] == Strings.JAEHRLICH) {
                    if (kassenbuchkasse.NaechsteNummerTimeStamp.Value.Year != DateTime.Now.Year) {
                        ResetKassenbuchNn(kassenbuchkasse);
                    }
                }

                if (ResetStyle.ResetStyleItemSource[kassenbuchkasse.ResetStyle] == Strings.MONATLICH) {
                    // The year must be compared as well, because a March timestamp from last year
                    // has the same month as March now and would otherwise not reset.
                    if (kassenbuchkasse.NaechsteNummerTimeStamp.Value.Month != DateTime.Now.Month || kassenbuchkasse.NaechsteNummerTimeStamp.Value.Year != DateTime.Now.Year) {
                        ResetKassenbuchNn(kassenbuchkasse);
                    }
                }
            }

            // The number is returned without being incremented; to advance the sequence, the
            // caller must call SetNextNumber.
            return kassenbuchkasse.NaechsteNummer;
        }

        public static void SetNextNumber(KassenbuchKasse kassenbuchkasse, int nummer) {
            kassenbuchkasse.NaechsteNummer = nummer;
            // The timestamp marks the period the number belongs to, and GetNextNumber compares it
            // against the current date to decide on a reset.
            kassenbuchkasse.NaechsteNummerTimeStamp = DateTime.Now;

            DbModel.DAL.KassenbuchKasse.UpdateInsertDelete(kassenbuchkasse);
        }

        private static void ResetKassenbuchNn(KassenbuchKasse kassenbuchkasse) {
            SetNextNumber(kassenbuchkasse, 1);
        }

        public static String GetMessageBoxTextWithExamples(int neuerAnfang, int alterAnfang) {
            // Fills the localized text with the first two numbers of the old and new sequences:
            // alterAnfang 5 and neuerAnfang 100 give 5, 6, 100, 101.
            return string.Format(Strings.NUMMERNFOLGE_AENDERN_MIT_BSP, alterAnfang, alterAnfang + 1, neuerAnfang, neuerAnfang + 1);
        }
    }
}
