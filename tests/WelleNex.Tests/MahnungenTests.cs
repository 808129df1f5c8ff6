using WelleNex.Mahnungen;
using Xunit;

namespace WelleNex.Tests
{
    using Settings = WelleNex.Einstellungen.Settings;

    public class MahnungenTests
    {
        [Fact]
        public void Mahnschritt_wird_je_Stufe_gespeichert_und_gelesen()
        {
            using (new TestDatenbank())
            {
                Settings.Instance.SetMahnSchrittByLevel(2, new Mahnschritt
                {
                    Level = 2, Bezeichnung = "Zweite Mahnung", Vortext = @"{\rtf1 Vortext}", Bedingungen = @"{\rtf1 Bitte zahlen}",
                    Frist = 10, Mahnspesen = 5.5m, Verzugszinsen = 8.12m
                });

                var schritt = Settings.Instance.GetMahnSchrittByLevel(2);
                Assert.Equal(2, schritt.Level);
                Assert.Equal("Zweite Mahnung", schritt.Bezeichnung);
                Assert.Equal(@"{\rtf1 Vortext}", schritt.Vortext);
                Assert.Equal(@"{\rtf1 Bitte zahlen}", schritt.Bedingungen);
                Assert.Equal(10, schritt.Frist);
                Assert.Equal(5.5m, schritt.Mahnspesen);
                Assert.Equal(8.12m, schritt.Verzugszinsen);

                var leer = Settings.Instance.GetMahnSchrittByLevel(3);
                Assert.Equal("", leer.Bezeichnung);
                Assert.Equal(0, leer.Frist);
            }
        }
    }
}
