/*
 * Checks the trial licence. A new database starts a 30-day trial with Premium and every add-on
 * package active, a trial start 31 days back has expired, and rejected activations leave the trial
 * as it was. The state lives in the Lizenz/Demostart database setting. Each test calls
 * CredentialManager.Init and then InitialisiereZusatzpakete before reading the packages. After
 * Demostart changes, Init must run again for the new date to count.
 */
using System;
using System.Globalization;
using System.Linq;
using WelleNex.Credentials;
using WelleNex.Einstellungen;
using Xunit;

namespace WelleNex.Tests
{
    public class LizenzTests
    {
        [Fact]
        public void Neue_Datenbank_ist_Testversion_mit_30_Tagen_Premium_und_allen_Zusatzpaketen()
        {
            using (new TestDatenbank())
            {
                CredentialManager.Init();
                CredentialManager.Credential.InitialisiereZusatzpakete();
                var credential = CredentialManager.Credential;

                Assert.True(credential.IsDemo);
                Assert.True(credential.Demo);
                Assert.Equal(30, credential.Demouebrig);
                Assert.True(credential.Premium);
                Assert.All(credential.Zusatzpakete, p => Assert.True(p.Aktiv));
                // Init records today's date as the trial start, in yyyy-MM-dd form.
                Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), Demostart().Val);
            }
        }

        [Fact]
        public void Testbeginn_vor_31_Tagen_ist_abgelaufen_ohne_Zusatzpakete()
        {
            using (new TestDatenbank())
            {
                // The start date is written before Init, so Init reads the backdated value.
                Demostart().Val = DateTime.Today.AddDays(-31).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

                CredentialManager.Init();
                CredentialManager.Credential.InitialisiereZusatzpakete();
                CredentialManager.GuiRechte.InitialisierePersoenlicheAnsicht();
                var credential = CredentialManager.Credential;

                Assert.True(credential.IsDemo);
                Assert.Equal(0, credential.Demouebrig);
                Assert.False(credential.Demo);
                Assert.False(credential.Premium);
                Assert.DoesNotContain(credential.Zusatzpakete, p => p.Aktiv);
                // After expiry the personal view leaves the customers area without write access.
                Assert.True(CredentialManager.GuiRechte.Kunden.KeinWrite);

                // Ein Testbeginn in der Zukunft verlängert nichts
                Demostart().Val = DateTime.Today.AddDays(5).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                CredentialManager.Init();
                Assert.Equal(0, CredentialManager.Credential.Demouebrig);
            }
        }

        [Fact]
        public void Aktivierung_lehnt_der_Lizenzserver_ab_und_die_Testversion_bleibt()
        {
            using (new TestDatenbank())
            {
                CredentialManager.Init();
                var credential = (CredentialOffline)CredentialManager.Credential;
                credential.InitialisiereZusatzpakete();

                // Each activation is expected to fail. The licence key is rejected with an error
                // containing "abgelehnt", and the add-on and phone activations return false.
                Assert.False(credential.AktiviereLizenz("ABCD-1234-EFGH"));
                Assert.Contains("abgelehnt", credential.Error);
                Assert.False(credential.AktiviereZusatzpaket(credential.Lager, "LAGER-1"));
                Assert.False(credential.AktiviereTelefonisch("999"));

                // A fresh Init shows nothing changed: still a 30-day trial, with Lager active and
                // status KeineLizenz.
                CredentialManager.Init();
                credential = (CredentialOffline)CredentialManager.Credential;
                credential.InitialisiereZusatzpakete();
                Assert.True(credential.IsDemo);
                Assert.Equal(30, credential.Demouebrig);
                Assert.True(credential.Lager.Aktiv);
                Assert.Equal(Lizenzierungsstati.KeineLizenz, LizenzPruefung.Instance.AktuellerStatus);
            }
        }

        private static Setting Demostart()
        {
            // Setting holding the trial start date as a string in the database. The tests write it
            // through Val.
            return new Setting("Lizenz", "Demostart", Setting.Source.Database, Setting.ValueType.String);
        }
    }
}
